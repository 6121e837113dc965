namespace Svelto.ServiceLayer
{
    /// <summary>
    /// A request that is given a parameter before it is executed.
    /// </summary>
    internal interface IServiceRequest<T> : IServiceRequest
    {
        void Inject(T parameter);
    }
}
