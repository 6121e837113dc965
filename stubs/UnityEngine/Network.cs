// Stand-in for the Unity engine's Network: the rate at which state is sent, per second.
namespace UnityEngine
{
    public static class Network
    {
        public static float sendRate { get; set; } = 15f;
    }
}
