using UnityEngine;

/// <summary>
/// A weapon on a machine's cube; its controller fires it.
/// </summary>
public abstract class BaseWeapon : MonoBehaviour
{
    /// <summary>The grid position of the weapon's cube.</summary>
    internal Byte3 gridPosition;

    internal abstract ShotSource GetController();
}
