// Stand-in for the Unity engine's Application: Quit sets a flag that the host reads.
namespace UnityEngine
{
    public static class Application
    {
        public static bool isQuitting { get; internal set; }

        public static void Quit() { isQuitting = true; }
    }
}
