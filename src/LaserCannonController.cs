using UnityEngine;

/// <summary>
/// Plays a laser cannon's shots: the cannon turns along the shot and takes the cube hit as its target.
/// </summary>
internal sealed class LaserCannonController : ShotSource, ICannonWeapon
{
    public LaserCannonController(LaserCannon laserCannon) : base(laserCannon)
    {
    }

    public void CreateMuzzleFlash(bool isVisible, bool hitSomething, bool isLocal, Vector3 hitNormal, Vector3 firingPosition, Vector3 shot, float distance, bool hitAlly, bool hitSelf, CubeHandle cube)
    {
        ShowShot(shot, cube);
    }
}
