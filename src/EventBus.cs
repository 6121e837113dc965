using Svelto.IoC;

/// <summary>
/// Passes the match's events on between its players, over the battle room: to one player, a team or all.
/// </summary>
internal sealed class EventBus
{
    [Inject]
    internal EventSender Sender { private get; set; }

    /// <summary>Passes an event from its source on to the others: its network data goes to the server.</summary>
    public void MediateEvent(NetworkEvents.NetworkEvent type, NetworkMessage data, IShotEffectData source)
    {
        Sender.SendEvent(type, data);
    }

    /// <summary>Sends an event to one player.</summary>
    public void Broadcast(NetworkEvents.NetworkEvent type, int playerId, NetworkMessage data)
    {
        Sender.SendEvent(type, playerId, data);
    }

    /// <summary>Sends an event to every player of one team.</summary>
    public void BroadcastToTeam(NetworkEvents.NetworkEvent type, int teamId, NetworkMessage data)
    {
        Sender.SendEvent(type, teamId, data);
    }

    /// <summary>Sends an event to every player.</summary>
    public void BroadcastToAll(NetworkEvents.NetworkEvent type, NetworkMessage data)
    {
        Sender.SendEvent(type, data);
    }

    /// <summary>Passes on an event of one player, as if that player had sent it.</summary>
    public void Dispatch(NetworkEvents.NetworkEvent type, int playerId, NetworkMessage data)
    {
        Sender.SendEvent(type, playerId, data);
    }
}
