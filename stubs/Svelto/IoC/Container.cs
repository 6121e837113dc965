// Stand-in for Svelto.IoC's container: property injection of any visibility, singletons built on demand,
// then OnDependenciesInjected.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Svelto.IoC
{
    public sealed class Container : IContainer
    {
        readonly Dictionary<Type, Type> _bindings = new Dictionary<Type, Type>();
        readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();
        readonly Dictionary<Type, object> _byImplementation = new Dictionary<Type, object>();
        readonly HashSet<object> _pending = new HashSet<object>(ReferenceEqualityComparer.Instance);

        /// <summary>Called with every object after it is injected.</summary>
        public event Action<object> injected;

        public Container()
        {
            BindInstance<IContainer>(this);
        }

        public void Bind<TContract, TImplementation>() where TImplementation : TContract
        {
            _bindings[typeof(TContract)] = typeof(TImplementation);
        }

        public void BindInstance<TContract>(TContract instance)
        {
            _instances[typeof(TContract)] = instance;
            _pending.Add(instance);
        }

        public T Build<T>()
        {
            return (T)Build(typeof(T));
        }

        public object Build(Type type)
        {
            object instance;
            if (_instances.TryGetValue(type, out instance))
            {
                if (_pending.Remove(instance))
                    Inject(instance);
                return instance;
            }
            Type implementation;
            if (_bindings.TryGetValue(type, out implementation))
            {
                if (!_byImplementation.TryGetValue(implementation, out instance))
                {
                    instance = Activator.CreateInstance(implementation, true);
                    _byImplementation[implementation] = instance;
                    _instances[type] = instance;
                    try
                    {
                        Inject(instance);
                    }
                    catch
                    {
                        _byImplementation.Remove(implementation);
                        _instances.Remove(type);
                        throw;
                    }
                }
                _instances[type] = instance;
                return instance;
            }
            if (type.IsAbstract || type.IsInterface)
                throw new InvalidOperationException("Nothing is bound to " + type.FullName);
            instance = Activator.CreateInstance(type, true);
            Inject(instance);
            return instance;
        }

        public void Inject<T>(T instance)
        {
            object target = instance;
            _pending.Remove(target);
            for (Type type = target.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (property.IsDefined(typeof(InjectAttribute), true))
                        property.GetSetMethod(true).Invoke(target, new[] { Build(property.PropertyType) });
                }
            }
            MethodInfo onInjected = FindOnDependenciesInjected(target.GetType());
            if (onInjected != null)
                onInjected.Invoke(target, null);
            if (injected != null)
                injected(target);
        }

        /// <summary>
        /// Finds the method by name in this stub, so any class with a parameterless
        /// OnDependenciesInjected gets the call, while Svelto.IoC calls it only through its
        /// IInitialize interface.
        /// </summary>
        static MethodInfo FindOnDependenciesInjected(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                MethodInfo method = t.GetMethod("OnDependenciesInjected", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                    return method;
            }
            return null;
        }
    }
}
