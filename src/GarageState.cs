using System.Collections.Generic;

/// <summary>
/// The garage data the services load and keep for the session.
/// </summary>
internal static class GarageState
{
    /// <summary>The cubes' damage waiting to be repaired, or null.</summary>
    public static byte[] healthPacket;

    /// <summary>The unlocked cube ids once loaded, else null.</summary>
    public static List<uint> unlockedCubes;

    public static uint[] highestIndices;

    public static readonly Dictionary<uint, GarageSlotData> slotData = new Dictionary<uint, GarageSlotData>();
}
