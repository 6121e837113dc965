// Stand-in for Svelto.IoC's container interface.
using System;

namespace Svelto.IoC
{
    public interface IContainer
    {
        /// <summary>The bound instance, or for an unbound class a new injected one.</summary>
        T Build<T>();

        object Build(Type type);

        /// <summary>Fills the [Inject] properties of instance, then calls its OnDependenciesInjected.</summary>
        void Inject<T>(T instance);
    }
}
