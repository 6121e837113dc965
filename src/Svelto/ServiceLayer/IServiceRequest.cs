namespace Svelto.ServiceLayer
{
    /// <summary>
    /// A request to a service: Execute sends it, and its answer reports the result.
    /// </summary>
    internal interface IServiceRequest
    {
        void Execute();
    }
}
