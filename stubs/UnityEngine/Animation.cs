// Stand-in for the Unity engine's Animation: plays nothing; isPlaying is what the host or a test set.
namespace UnityEngine
{
    public sealed class Animation : Behaviour
    {
        public bool isPlaying { get; set; }
    }
}
