using System.Collections.Generic;
using Svelto.ServiceLayer;

/// <summary>
/// Loads the level table.
/// </summary>
internal interface ILevelDataRequest : IServiceRequest, IAnswerOnComplete<List<LevelUpData>>
{
}
