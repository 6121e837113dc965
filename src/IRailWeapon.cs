using UnityEngine;

/// <summary>
/// A rail gun's controller: how its shots treat a miss.
/// </summary>
internal interface IRailWeapon
{
    /// <summary>Its shots never miss.</summary>
    void PreventMiss();

    /// <summary>Its shots may miss.</summary>
    void AllowMiss();

    /// <summary>A miss interrupts its shot.</summary>
    void InterruptMiss();

    /// <summary>Shows a shot from firingPosition along shot that hit the cube (or none).</summary>
    void CreateMuzzleFlash(bool isVisible, bool hitSomething, bool isLocal, Vector3 hitNormal, Vector3 firingPosition, Vector3 shot, bool hitAlly, bool hitSelf, CubeHandle cube);

    void ApplyHitForceIfNecessary(Rigidbody source, Vector3 direction, Vector3 hitPosition);
}
