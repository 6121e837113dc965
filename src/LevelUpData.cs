/// <summary>
/// One row of the level table: the total RP that takes a player past this level.
/// </summary>
internal sealed class LevelUpData
{
    public uint pointsRequiredToGetNextLevel;
}
