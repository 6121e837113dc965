/// <summary>
/// The type of a cube.
/// </summary>
internal enum CubeTypeID : uint
{
    StandardCubeID,
    DrivingSeatCubeID,
    RailGunCubeID,
    LaserCannonCubeID,
    PlasmaCannonCubeID
}
