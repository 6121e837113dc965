using UnityEngine;

/// <summary>
/// Where a weapon's machine aims.
/// </summary>
internal sealed class AimInfo
{
    public Vector3 aimPoint;
}
