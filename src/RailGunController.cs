/*
 * Keeps a rail gun's miss mode, which is AllowMiss until one of the three setters changes it, and
 * shows played-back shots through the ShotSource base.
 */
using UnityEngine;

/// <summary>
/// Controls a rail gun and keeps how its shots treat a miss.
/// </summary>
internal sealed class RailGunController : ShotSource, IRailWeapon
{
    public SpawnTypes.SpawnMode missMode = SpawnTypes.SpawnMode.AllowMiss;

    public RailGunController(RailGun railGun) : base(railGun)
    {
    }

    public void PreventMiss()
    {
        missMode = SpawnTypes.SpawnMode.PreventMiss;
    }

    public void AllowMiss()
    {
        missMode = SpawnTypes.SpawnMode.AllowMiss;
    }

    public void InterruptMiss()
    {
        missMode = SpawnTypes.SpawnMode.InterruptMiss;
    }

    /// <summary>
    /// Only shot and cube are used: ShowShot turns the weapon along shot and, with a null cube,
    /// clears its target.
    /// </summary>
    public void CreateMuzzleFlash(bool isVisible, bool hitSomething, bool isLocal, Vector3 hitNormal, Vector3 firingPosition, Vector3 shot, bool hitAlly, bool hitSelf, CubeHandle cube)
    {
        ShowShot(shot, cube);
    }
}
