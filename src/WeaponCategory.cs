/// <summary>
/// The kinds of weapon a machine can carry.
/// </summary>
internal enum WeaponCategory
{
    LaserCannon,
    RailGun,
    PlasmaCannon,
    NanoBeam
}
