using System;

/// <summary>
/// A weapon's range, the push its hits give, and whether it aims at the nearest machine by itself.
/// </summary>
[Serializable]
public struct WeaponStats
{
    public float ProjectileRange;
    public float HitForce;
    public bool AutoAim;
}
