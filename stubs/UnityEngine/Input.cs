// Stand-in for the Unity engine's Input: the host sets the buttons pressed and the axes for a frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<string> _pressed = new HashSet<string>();
        static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();

        /// <summary>Presses the named button for the next frame.</summary>
        public static void PressButton(string buttonName) { _pressed.Add(buttonName); }

        /// <summary>Holds the named axis at value until it is set again.</summary>
        public static void SetAxis(string axisName, float value) { _axes[axisName] = value; }

        public static bool GetButtonDown(string buttonName) { return _pressed.Contains(buttonName); }

        public static float GetAxis(string axisName)
        {
            float value;
            return _axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        public static bool anyKeyDown { get { return _pressed.Count > 0; } }

        internal static void EndFrame() { _pressed.Clear(); }

        internal static void Clear()
        {
            _pressed.Clear();
            _axes.Clear();
        }
    }
}
