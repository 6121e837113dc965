/// <summary>
/// What the garage keeps of a slot.
/// </summary>
internal sealed class GarageSlotData
{
    public string name;
    public uint robotTier;
    public uint numberCubes;
    public RobotClass roboclass;
}
