using System;

namespace Svelto.ServiceLayer
{
    /// <summary>
    /// An answer made of its success and failure actions.
    /// </summary>
    internal sealed class ServiceAnswer<T> : IServiceAnswer<T>
    {
        readonly Action<T> _succeed;
        readonly Action<ServiceBehaviour> _failed;

        public ServiceAnswer(Action<T> succeed, Action<ServiceBehaviour> failed)
        {
            _succeed = succeed;
            _failed = failed;
        }

        public Action<T> succeed { get { return _succeed; } }

        public Action<ServiceBehaviour> failed { get { return _failed; } }
    }
}
