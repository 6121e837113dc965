// Stand-in for the Unity engine's Component: a part attached to a GameObject.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }

        /// <summary>The first T on this object or, going up, on its parents.</summary>
        public T GetComponentInParent<T>()
        {
            // Inactive objects are searched too in this stub, unlike Unity, whose
            // GetComponentInParent without arguments returns components only from active
            // GameObjects.
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        internal virtual Component CloneFor(GameObject newOwner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.owner = newOwner;
            copy.destroyed = false;
            return copy;
        }
    }
}
