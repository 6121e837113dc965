using Svelto.ServiceLayer;

/// <summary>
/// Loads the total ranking points earned.
/// </summary>
internal interface IRPRequest : IServiceRequest, IAnswerOnComplete<uint[]>
{
}
