// Stand-in for the Unity engine's Behaviour: a component that can be enabled and disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                MonoBehaviour behaviour = this as MonoBehaviour;
                if (behaviour != null && gameObject.activeInHierarchy)
                    PlayerLoop.Send(behaviour, value ? "OnEnable" : "OnDisable");
            }
        }
    }
}
