using UnityEngine;

/// <summary>
/// Builds static cubes at a world position, as the editor places them.
/// </summary>
internal interface IEditorCubeFactory
{
    GameObject BuildStaticCube(CubeTypeID id, Vector3 position, Quaternion rotation);
}
