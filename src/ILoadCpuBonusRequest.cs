using Svelto.ServiceLayer;

/// <summary>
/// Loads the CPU bonus.
/// </summary>
internal interface ILoadCpuBonusRequest : IServiceRequest, IAnswerOnComplete<uint>
{
}
