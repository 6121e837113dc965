using UnityEngine;

/// <summary>
/// A laser cannon's controller: shows a shot and pushes what it hit.
/// </summary>
internal interface ICannonWeapon
{
    /// <summary>Shows a shot from firingPosition along shot, of length distance, that hit the cube (or none).</summary>
    void CreateMuzzleFlash(bool isVisible, bool hitSomething, bool isLocal, Vector3 hitNormal, Vector3 firingPosition, Vector3 shot, float distance, bool hitAlly, bool hitSelf, CubeHandle cube);

    void ApplyHitForceIfNecessary(Rigidbody source, Vector3 direction, Vector3 hitPosition);
}
