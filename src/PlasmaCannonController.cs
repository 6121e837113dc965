using UnityEngine;

/// <summary>
/// Plays a plasma cannon's shots: the cannon turns toward the flame's target and takes the cube hit as its target.
/// </summary>
internal sealed class PlasmaCannonController : ShotSource, IPlasmaWeapon
{
    public PlasmaCannonController(PlasmaCannon plasmaCannon) : base(plasmaCannon)
    {
    }

    public void FlameHit(Vector3 target, Vector3 robotPosition, Vector3 hitNormal, bool isVisible, bool isLocal, CubeHandle cube)
    {
        ShowShot(target - GetStandardFiringPosition(), cube);
    }
}
