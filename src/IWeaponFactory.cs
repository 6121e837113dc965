using UnityEngine;

/// <summary>
/// Builds weapons.
/// </summary>
internal interface IWeaponFactory
{
    /// <summary>Builds the weapon of a cube type at a grid position; null when that type is no weapon.</summary>
    GameObject Build(Byte3 position, int typeId);

    /// <summary>The object of the weapon at a grid position of a player's machine, or null.</summary>
    GameObject GetGridGameObject(Byte3 position, int playerId);
}
