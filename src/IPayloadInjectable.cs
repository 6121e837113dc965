using Svelto.ServiceLayer;

/// <summary>
/// A plain request given its payload.
/// </summary>
internal interface IPayloadInjectable : IServiceRequest<ServicePayload>, IAnswerOnComplete
{
}
