using System.Collections.Generic;
using Svelto.ServiceLayer;
using Svelto.Tasks;

/// <summary>
/// Loads the ids of the unlocked cubes; also a task that completes with them.
/// </summary>
internal interface ILoadUnlockedCubesRequest : IServiceRequest, IAnswerOnComplete<List<uint>>, ITask
{
}
