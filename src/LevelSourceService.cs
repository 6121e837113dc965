/// <summary>
/// The source of the match's level, injected where a player spawns.
/// </summary>
internal sealed class LevelSourceService
{
}
