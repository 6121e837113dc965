using Svelto.ServiceLayer;

/// <summary>
/// Repairs the robot's damaged cubes.
/// </summary>
internal interface IRepairDamagedCubesRequest : IServiceRequest, IAnswerOnComplete
{
}
