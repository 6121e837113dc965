using Mothership.Serverside;
using PlayerIOClient;

/// <summary>
/// Sends the client's network events to the server over the connection of the room joined last (kept by the
/// SessionManager): a message named after the event, with the payload's bytes if it has one.
/// </summary>
internal sealed class EventSender
{
    public void SendEvent(NetworkEvents.NetworkEvent type, NetworkMessage payload)
    {
        SendEvent(type, payload == null ? null : payload.Serialize());
    }

    /// <summary>Sends an event for one player or team: the message holds its id before the payload's bytes.</summary>
    public void SendEvent(NetworkEvents.NetworkEvent type, int receiverId, NetworkMessage payload)
    {
        Message message = Message.Create(type.ToString(), receiverId);
        message.Add(payload.Serialize());
        SessionManager.GetInstance().GetRoomConnection().Send(message);
    }

    public void SendEvent(NetworkEvents.NetworkEvent type, byte[] data)
    {
        Message message = Message.Create(type.ToString());
        if (data != null)
            message.Add(data);
        SessionManager.GetInstance().GetRoomConnection().Send(message);
    }
}
