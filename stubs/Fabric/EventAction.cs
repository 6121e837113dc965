// Stand-in for the Fabric audio middleware's EventAction.
namespace Fabric
{
    public enum EventAction
    {
        PlaySound,
        StopSound
    }
}
