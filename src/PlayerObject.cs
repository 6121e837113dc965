/// <summary>
/// A player of the match, by network id.
/// </summary>
internal sealed class PlayerObject
{
    public readonly int playerId;

    PlayerObject(int playerId)
    {
        this.playerId = playerId;
    }

    public static PlayerObject CreatePlayerObject(int playerId)
    {
        return new PlayerObject(playerId);
    }
}
