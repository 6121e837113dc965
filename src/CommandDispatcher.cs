using Svelto.IoC;

/// <summary>
/// Sends a team base's capture state to the server.
/// </summary>
internal sealed class CommandDispatcher
{
    [Inject]
    internal EventSender Sender { private get; set; }

    public void Dispatch(byte[] data)
    {
        Sender.SendEvent(NetworkEvents.NetworkEvent.TeamBaseState, data);
    }
}
