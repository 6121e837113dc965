/*
 * Forwards a shot-effect payload to the network event bus as a FireWeaponEffect event, passing the
 * payload's weapon data and the payload itself.
 */
using Svelto.IoC;

internal sealed class FireEffectCommand : Command, ICommand
{
    IShotEffectData _event;
    EventBus _networkDispatcher;
    [Inject]
    public EventBus NetworkDispatcher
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

    public Command SetPayload<T>(T eventValue)
    {
        // The payload must implement IShotEffectData; any other type leaves _event null when
        // Execute runs.
        _event = eventValue as IShotEffectData;
        return this;
    }

    public void Execute()
    {
        NetworkDispatcher.MediateEvent(NetworkEvents.NetworkEvent.FireWeaponEffect, _event.netWeaponData, _event);
    }
}
