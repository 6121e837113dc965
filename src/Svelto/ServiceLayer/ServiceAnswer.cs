using System;

namespace Svelto.ServiceLayer
{
    /// <summary>
    /// What a request without a result does when it succeeds or fails.
    /// </summary>
    internal sealed class ServiceAnswer : IServiceAnswer
    {
        readonly Action _succeed;
        readonly Action<ServiceBehaviour> _failed;

        public ServiceAnswer(Action succeed, Action<ServiceBehaviour> failed)
        {
            _succeed = succeed;
            _failed = failed;
        }

        public Action succeed { get { return _succeed; } }

        public Action<ServiceBehaviour> failed { get { return _failed; } }
    }
}
