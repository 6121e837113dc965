/*
 * When executed, sends a nano beam fire payload to the network as a NanoBeamFire event. SetPayload
 * must be called first with an object implementing INanoBeamFireData.
 */
using Svelto.IoC;

internal sealed class NanoBeamFireCommand : Command, ICommand
{
    INanoBeamFireData _data;
    EventSender _networkDispatcher;
    CubeRegistry _eventDispatcher;
    [Inject]
    public EventSender NetworkDispatcher
    {
        private get
        {
            return _networkDispatcher;
        }
        set
        {
            _networkDispatcher = value;
        }
    }

    [Inject]
    public CubeRegistry EventDispatcher
    {
        private get
        {
            return _eventDispatcher;
        }
        set
        {
            _eventDispatcher = value;
        }
    }

    public Command SetPayload<T>(T payload)
    {
        // Any other payload type becomes null here, and Execute then sends that null.
        _data = payload as INanoBeamFireData;
        return this;
    }

    public void Execute()
    {
        NetworkDispatcher.SendEvent(NetworkEvents.NetworkEvent.NanoBeamFire, _data);
    }
}
