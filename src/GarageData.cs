using System.Collections.Generic;

/// <summary>
/// The garage as the server sends it: its slots and the highest slot index.
/// </summary>
internal sealed class GarageData
{
    public uint highestIndex;

    public List<GarageSlotDependency> garageSlotDependencies;
}
