// Stand-in for the Unity engine's WaitForSeconds: a yield that the task runner waits out.
namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
