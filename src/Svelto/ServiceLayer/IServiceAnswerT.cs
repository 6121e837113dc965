using System;

namespace Svelto.ServiceLayer
{
    /// <summary>
    /// The answer to a request that succeeds with a result.
    /// </summary>
    internal interface IServiceAnswer<T> : IServiceAnswerBase
    {
        Action<T> succeed { get; }
    }
}
