using UnityEngine;

/// <summary>
/// A machine's weapon aim: the point its weapons aim at.
/// </summary>
internal sealed class WeaponRaycast : MonoBehaviour
{
    public Vector3 targetPoint;
}
