/// <summary>
/// A player's trigger in a level: who triggered it, and the level's name.
/// </summary>
internal sealed class TriggerEventData
{
    public string levelName;
    public int playerId;

    public TriggerEventData(string levelName, int playerId)
    {
        this.levelName = levelName;
        this.playerId = playerId;
    }
}
