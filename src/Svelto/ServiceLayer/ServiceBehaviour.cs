namespace Svelto.ServiceLayer
{
    /// <summary>
    /// What a failed request reports: the service it was.
    /// </summary>
    internal sealed class ServiceBehaviour
    {
        public readonly ServiceCode serviceCode;

        public ServiceBehaviour(ServiceCode serviceCode)
        {
            this.serviceCode = serviceCode;
        }
    }
}
