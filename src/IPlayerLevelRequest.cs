using Svelto.ServiceLayer;

/// <summary>
/// Loads the player's level.
/// </summary>
internal interface IPlayerLevelRequest : IServiceRequest, IAnswerOnComplete<uint>
{
}
