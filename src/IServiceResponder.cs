using Svelto.ServiceLayer;
using Svelto.Tasks;

/// <summary>
/// Loads the garage data; also a task that completes with it.
/// </summary>
internal interface IServiceResponder : IServiceRequest, IAnswerOnComplete<GarageData>, ITask
{
}
