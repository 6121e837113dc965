// Stand-in for the Unity engine's MonoBehaviour: its messages (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate,
// OnDisable, OnDestroy) are called by reflection from the PlayerLoop.
namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        internal override Component CloneFor(GameObject newOwner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.CloneFor(newOwner);
            copy.awoken = false;
            copy.started = false;
            return copy;
        }
    }
}
