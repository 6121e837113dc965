using Svelto.ServiceLayer;

/// <summary>
/// Asks whether the services are ready; answers true or false.
/// </summary>
internal interface IReadyCheckRequest : IServiceRequest<float>, IAnswerOnComplete<bool>
{
}
