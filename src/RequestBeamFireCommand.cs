using Svelto.IoC;

/// <summary>
/// Sends a nano beam's fire event that carries no damage to the server.
/// </summary>
internal sealed class RequestBeamFireCommand : Command, IRequestBeamFire
{
    BeamSendFireRequest _request;

    [Inject] internal EventSender NetworkDispatcher { private get; set; }

    public Command SetPayload<T>(T payload)
    {
        _request = payload as BeamSendFireRequest;
        return this;
    }

    public void Execute()
    {
        NetworkDispatcher.SendEvent(NetworkEvents.NetworkEvent.NanoBeamFireRequest, _request);
    }
}
