using Svelto.IoC;

/// <summary>
/// Passes the match's events on between its players, over the battle room.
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
}
