// Stand-in for the Unity engine's Object: names, Instantiate (clones a GameObject with its children and
// its components' fields), Destroy, FindObjectsOfType, and Unity's rule that a destroyed object equals null.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        string _name;

        public virtual string name { get { return _name; } set { _name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj)
        {
            // Destruction happens during the call here, unlike Unity, which defers it until after
            // the current Update loop.
            if (obj == null)
                return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                go.DestroyHierarchy();
                return;
            }
            Component component = obj as Component;
            if (component != null && !(component is Transform))
                component.gameObject.RemoveComponent(component);
        }

        /// <summary>Every component of type T on the active objects of the scene.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in PlayerLoop.objects)
            {
                if (go.activeInHierarchy)
                    found.AddRange(go.GetComponents<T>());
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static Object Instantiate(Object original)
        {
            GameObject sourceObject = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            // Every field is copied, including non-serialized ones, unlike Unity, which copies
            // only serialized fields.
            GameObject copy = sourceObject.CloneTree(map);
            copy.name = sourceObject.name + "(Clone)";
            foreach (Object o in map.Values)
            {
                if (o is Component && !(o is Transform))
                    RemapFields(o, map);
            }
            foreach (Object o in map.Values)
            {
                if (o is Component)
                    PlayerLoop.OnComponentAdded((Component)o);
            }
            copy.Awaken();
            return map[original];
        }

        static void RemapFields(Object clone, Dictionary<Object, Object> map)
        {
            for (Type type = clone.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(clone);
                    Object reference = value as Object;
                    Object mapped;
                    if ((object)reference != null && map.TryGetValue(reference, out mapped))
                    {
                        field.SetValue(clone, mapped);
                        continue;
                    }
                    Object[] array = value as Object[];
                    if (array == null)
                        continue;
                    Array copy = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++)
                    {
                        if ((object)array[i] != null && map.TryGetValue(array[i], out mapped))
                            copy.SetValue(mapped, i);
                    }
                    field.SetValue(clone, copy);
                }
            }
        }

        /// <summary>
        /// Gives only the name, unlike Unity, which adds the type in parentheses.
        /// </summary>
        public override string ToString() { return name; }
    }
}
