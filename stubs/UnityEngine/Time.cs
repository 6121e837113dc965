// Stand-in for the Unity engine's Time: set by the PlayerLoop each frame.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }
}
