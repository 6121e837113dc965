// Stand-in for the Unity engine's player loop: the host steps it once a frame; it sets Time, calls the
// MonoBehaviour messages by reflection (FixedUpdate once per fixedDeltaTime passed), runs the per-frame callbacks (tasks, tweens) and ends the frame's Input.
// As in Unity, an exception from one message is logged and the loop goes on.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        static readonly List<GameObject> _objects = new List<GameObject>();
        static readonly List<Action> _frameCallbacks = new List<Action>();
        static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
        static float _fixedTime;

        /// <summary>Called for every component as it is added or cloned, before its Awake: the context injects it here.</summary>
        public static event Action<Component> componentAdded;

        /// <summary>Raised by Clear, so that per-frame services drop what they hold.</summary>
        public static event Action cleared;

        /// <summary>Every live GameObject of the scene.</summary>
        public static IList<GameObject> objects { get { return _objects.AsReadOnly(); } }

        /// <summary>Adds a callback that runs once a frame, after Update and before LateUpdate.</summary>
        public static void AddFrameCallback(Action callback)
        {
            if (!_frameCallbacks.Contains(callback))
                _frameCallbacks.Add(callback);
        }

        /// <summary>Runs one frame of deltaTime seconds.</summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> live = LiveBehaviours();
            foreach (MonoBehaviour behaviour in live)
            {
                if (!behaviour.started && IsLive(behaviour))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            for (_fixedTime += deltaTime; _fixedTime >= Time.fixedDeltaTime; _fixedTime -= Time.fixedDeltaTime)
            {
                foreach (MonoBehaviour behaviour in live)
                {
                    if (IsLive(behaviour))
                        Send(behaviour, "FixedUpdate");
                }
            }
            foreach (MonoBehaviour behaviour in live)
            {
                if (IsLive(behaviour))
                    Send(behaviour, "Update");
            }
            foreach (Action callback in _frameCallbacks.ToArray())
            {
                try
                {
                    callback();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            foreach (MonoBehaviour behaviour in live)
            {
                if (IsLive(behaviour))
                    Send(behaviour, "LateUpdate");
            }
            Input.EndFrame();
        }

        /// <summary>Forgets the scene, the callbacks, the time and the input: a new scene for the next run.</summary>
        public static void Clear()
        {
            _objects.Clear();
            _frameCallbacks.Clear();
            componentAdded = null;
            Time.time = 0f;
            Time.deltaTime = 0f;
            _fixedTime = 0f;
            Input.Clear();
            Application.isQuitting = false;
            if (cleared != null)
                cleared();
        }

        static bool IsLive(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject go in _objects.ToArray())
            {
                foreach (Component c in go.components)
                {
                    MonoBehaviour behaviour = c as MonoBehaviour;
                    if (behaviour != null && IsLive(behaviour))
                        live.Add(behaviour);
                }
            }
            return live;
        }

        internal static void Register(GameObject go) { _objects.Add(go); }

        internal static void Unregister(GameObject go) { _objects.Remove(go); }

        internal static void OnComponentAdded(Component component)
        {
            if (componentAdded != null)
                componentAdded(component);
        }

        internal static void Awaken(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
                Send(behaviour, "OnEnable");
        }

        /// <summary>Calls the named parameterless message on the behaviour, if its class declares it.</summary>
        internal static void Send(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = Find(behaviour.GetType(), message);
            if (method == null)
                return;
            try
            {
                method.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        static MethodInfo Find(Type type, string message)
        {
            string key = type.FullName + ":" + message;
            MethodInfo method;
            if (_methods.TryGetValue(key, out method))
                return method;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                    break;
            }
            _methods[key] = method;
            return method;
        }
    }
}
