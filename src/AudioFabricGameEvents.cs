/// <summary>
/// The game's Fabric audio events.
/// </summary>
internal enum AudioFabricGameEvents
{
    UIButtonSelect
}
