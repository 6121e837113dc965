using System;

namespace Framework.ES
{
    /// <summary>
    /// Works on the components of the types it accepts, as the context adds and removes them.
    /// </summary>
    internal interface IEngine
    {
        Type[] AcceptedComponents();
        void Add(IComponent component);
        void Remove(IComponent component);
    }
}
