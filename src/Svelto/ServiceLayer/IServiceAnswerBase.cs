using System;

namespace Svelto.ServiceLayer
{
    /// <summary>
    /// What every answer has: the action that a failed request runs with its ServiceBehaviour.
    /// </summary>
    internal interface IServiceAnswerBase
    {
        Action<ServiceBehaviour> failed { get; }
    }
}
