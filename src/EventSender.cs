using PlayerIOClient;

/// <summary>
/// Sends the client's network events to the server over the battle room's connection: a message named
/// after the event, with the payload's bytes if it has one.
/// </summary>
internal sealed class EventSender
{
    Connection _connection;

    /// <summary>Sends over this battle room connection from now on.</summary>
    public void SetConnection(Connection connection)
    {
        _connection = connection;
    }

    public void SendEvent(NetworkEvents.NetworkEvent type, NetworkMessage payload)
    {
        SendEvent(type, payload == null ? null : payload.Serialize());
    }

    /// <summary>Sends an event for one player or team: the message holds its id before the payload's bytes.</summary>
    public void SendEvent(NetworkEvents.NetworkEvent type, int receiverId, NetworkMessage payload)
    {
        Message message = Message.Create(type.ToString(), receiverId);
        message.Add(payload.Serialize());
        _connection.Send(message);
    }

    public void SendEvent(NetworkEvents.NetworkEvent type, byte[] data)
    {
        Message message = Message.Create(type.ToString());
        if (data != null)
            message.Add(data);
        _connection.Send(message);
    }
}
