using Svelto.ServiceLayer;

/// <summary>
/// Loads the tier mapping that spreads players over the matchmaking rooms.
/// </summary>
internal interface ILoadBalancingTask : IServiceRequest, IAnswerOnComplete<LoadBalancingResult>
{
}
