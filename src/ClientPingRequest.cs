/// <summary>
/// Command that takes a ClientPingData payload through SetPayload and, on Execute, sends it through
/// the injected EventSender as a SetClientPing event; a payload of any other type leaves the data
/// null.
/// </summary>
internal sealed class ClientPingRequest : Command, ICommand
{
    ClientPingData _pingData;
    EventSender _networkService;

    public ClientPingRequest()
    {
    }

    [Svelto.IoC.Inject]
    public EventSender NetworkService
    {
        private get { return _networkService; }
        set { _networkService = value; }
    }

    public Command SetPayload<T>(T payload)
    {
        _pingData = (object)payload as ClientPingData;
        return this;
    }

    public void Execute()
    {
        NetworkService.SendEvent(NetworkEvents.NetworkEvent.SetClientPing, _pingData);
    }
}
