// Stand-in for the Unity engine's GameObject: a named node with a Transform and components, active or not.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        readonly List<Component> _components = new List<Component>();
        bool _activeSelf = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            Transform t = new Transform();
            t.owner = this;
            _components.Add(t);
            transform = t;
            PlayerLoop.Register(this);
        }

        GameObject(string name, bool register)
        {
            this.name = name;
        }

        public Transform transform { get; private set; }
        /// <summary>
        /// Any int is accepted in this stub, unlike Unity, which only allows layers 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                return !destroyed && _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
            }
        }

        public Animation animation { get { return GetComponent<Animation>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
                return;
            bool wasActive = activeInHierarchy;
            _activeSelf = value;
            if (!wasActive && activeInHierarchy)
                Awaken();
            else if (wasActive && !activeInHierarchy)
                SendToHierarchy("OnDisable");
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.owner = this;
            _components.Add(component);
            PlayerLoop.OnComponentAdded(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null && activeInHierarchy)
                PlayerLoop.Awaken(behaviour);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in _components)
            {
                if (c is T)
                    return (T)(object)c;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in _components)
            {
                if (c is T)
                    found.Add((T)(object)c);
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        /// <summary>This object's components and its descendants', depth first; inactive objects only when asked.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
                return;
            found.AddRange(GetComponents<T>());
            foreach (Transform child in transform.children)
                child.gameObject.Collect(found, includeInactive);
        }

        internal IEnumerable<Component> components { get { return _components; } }

        internal void RemoveComponent(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null && activeInHierarchy && behaviour.enabled)
                PlayerLoop.Send(behaviour, "OnDisable");
            if (behaviour != null && behaviour.awoken)
                PlayerLoop.Send(behaviour, "OnDestroy");
            _components.Remove(component);
            component.destroyed = true;
        }

        internal void DestroyHierarchy()
        {
            if (activeInHierarchy)
                SendToHierarchy("OnDisable");
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.DestroyHierarchy();
            foreach (Component c in _components)
            {
                MonoBehaviour behaviour = c as MonoBehaviour;
                if (behaviour != null && behaviour.awoken)
                    PlayerLoop.Send(behaviour, "OnDestroy");
                c.destroyed = true;
            }
            transform.SetParent(null);
            destroyed = true;
            PlayerLoop.Unregister(this);
        }

        /// <summary>Calls Awake (once) and OnEnable on the enabled behaviours of this active hierarchy.</summary>
        internal void Awaken()
        {
            if (!activeInHierarchy)
                return;
            foreach (Component c in _components.ToArray())
            {
                MonoBehaviour behaviour = c as MonoBehaviour;
                if (behaviour != null)
                    PlayerLoop.Awaken(behaviour);
            }
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Awaken();
        }

        /// <summary>Sends message to the enabled, awoken behaviours of this object and of its active descendants.</summary>
        void SendToHierarchy(string message)
        {
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
            {
                if (behaviour.enabled && behaviour.awoken)
                    PlayerLoop.Send(behaviour, message);
            }
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject._activeSelf)
                    child.gameObject.SendToHierarchy(message);
            }
        }

        internal GameObject CloneTree(Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(name, false);
            copy._activeSelf = _activeSelf;
            copy.layer = layer;
            map[this] = copy;
            foreach (Component c in _components)
            {
                Component clone = c.CloneFor(copy);
                copy._components.Add(clone);
                map[c] = clone;
                if (c is Transform)
                    copy.transform = (Transform)clone;
            }
            foreach (Transform child in transform.children)
            {
                GameObject childCopy = child.gameObject.CloneTree(map);
                childCopy.transform.SetParent(copy.transform, false);
            }
            PlayerLoop.Register(copy);
            return copy;
        }
    }
}
