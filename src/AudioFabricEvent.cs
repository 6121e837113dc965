/// <summary>
/// Names the game's Fabric audio events.
/// </summary>
internal static class AudioFabricEvent
{
    public static string Name(AudioFabricGameEvents gameEvent)
    {
        return gameEvent.ToString();
    }
}
