using System.Collections.Generic;

/// <summary>
/// A player's machine as built: its physics bodies and its machine data.
/// </summary>
internal sealed class DamageSetInfo
{
    public List<PhysicsBody> physicsBodies;
    public byte[] machineData;

    public DamageSetInfo(List<PhysicsBody> physicsBodies, byte[] machineData)
    {
        this.physicsBodies = physicsBodies;
        this.machineData = machineData;
    }
}
