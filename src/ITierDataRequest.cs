using Svelto.ServiceLayer;

/// <summary>
/// Loads the tier table: the levels and their values.
/// </summary>
internal interface ITierDataRequest : IServiceRequest, IAnswerOnComplete<TierResponse>
{
}
