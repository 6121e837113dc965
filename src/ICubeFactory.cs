using UnityEngine;

/// <summary>
/// Builds cubes for machines and dummy cubes for previews.
/// </summary>
internal interface ICubeFactory
{
    GameObject BuildCube(CubeTypeID id);

    GameObject BuildDummyCube(CubeTypeID id, bool noTargetCube);
}
