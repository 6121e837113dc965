/// <summary>
/// Whether the game is online, and the room the player is sent to in place of their own, if any.
/// </summary>
internal sealed class NetworkStatusMonitor
{
    /// <summary>True once the client is connected.</summary>
    public bool IsConnected()
    {
        return ConnectionManager.GetInstance().GetClient() != null;
    }

    public bool HasRoomOverride()
    {
        return false;
    }

    public string GetRoomOverride()
    {
        return null;
    }
}
