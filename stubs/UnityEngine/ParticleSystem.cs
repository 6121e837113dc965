// Stand-in for the Unity engine's ParticleSystem: plays and stops, emits nothing.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play(bool withChildren) { SetPlaying(true, withChildren); }

        public void Stop(bool withChildren) { SetPlaying(false, withChildren); }

        public void Clear(bool withChildren) { }

        void SetPlaying(bool playing, bool withChildren)
        {
            isPlaying = playing;
            if (!withChildren)
                return;
            foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>(true))
                child.isPlaying = playing;
        }
    }
}
