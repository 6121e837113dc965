/// <summary>
/// How a spawned weapon treats a shot that misses.
/// </summary>
internal static class SpawnTypes
{
    public enum SpawnMode
    {
        PreventMiss,
        AllowMiss,
        InterruptMiss
    }
}
