using PlayerIOClient;

/// <summary>
/// The player's stay in a joined room.
/// </summary>
internal sealed class RoomSession
{
    readonly Connection _connection;

    public RoomSession(Connection connection)
    {
        _connection = connection;
    }

    /// <summary>Leaves the room, which is outdated or gone, so that a fresh one is joined.</summary>
    public void Leave()
    {
        _connection.Disconnect();
    }
}
