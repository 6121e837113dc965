using System;

namespace Svelto.ServiceLayer
{
    /// <summary>
    /// The answer to a request that succeeds without a result.
    /// </summary>
    internal interface IServiceAnswer : IServiceAnswerBase
    {
        Action succeed { get; }
    }
}
