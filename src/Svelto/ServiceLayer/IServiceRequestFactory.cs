namespace Svelto.ServiceLayer
{
    /// <summary>
    /// Makes the request class of a request interface.
    /// </summary>
    internal interface IServiceRequestFactory
    {
        T Create<T>() where T : IServiceRequest;

        /// <summary>Makes the request and injects parameter into it.</summary>
        T Create<T, P>(P parameter) where T : IServiceRequest;
    }
}
