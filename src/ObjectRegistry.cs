using System.Collections.Generic;

/// <summary>
/// The spawned weapons whose shots may miss, by type id.
/// </summary>
internal sealed class ObjectRegistry
{
    public readonly Dictionary<int, IRailWeapon> weapons = new Dictionary<int, IRailWeapon>();

    /// <summary>Registers a weapon under its type id.</summary>
    public void Register(int typeId, IRailWeapon weapon)
    {
        weapons[typeId] = weapon;
    }
}
