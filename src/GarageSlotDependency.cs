using System.Collections.Generic;

/// <summary>
/// One garage slot as the server sends it.
/// </summary>
internal sealed class GarageSlotDependency
{
    public readonly uint index;
    public string name;
    public uint robotTier;
    public uint numberCubes;
    public bool canBeRewarded;

    /// <summary>Cube id to count of the cubes paid into the robot.</summary>
    public Dictionary<uint, uint> sunkCubes;

    public RobotClass roboClass;

    public GarageSlotDependency(uint index)
    {
        this.index = index;
    }
}
