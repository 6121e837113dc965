using UnityEngine;

/// <summary>
/// A plasma cannon's controller: shows the hit of its flame.
/// </summary>
internal interface IPlasmaWeapon
{
    /// <summary>Shows the flame hitting target, on the robot at robotPosition, on the cube (or none).</summary>
    void FlameHit(Vector3 target, Vector3 robotPosition, Vector3 hitNormal, bool isVisible, bool isLocal, CubeHandle cube);
}
