using Svelto.Factories;
using Svelto.IoC;
using UnityEngine;

/// <summary>
/// Builds cubes from their placeholder prefabs.
/// </summary>
internal abstract class CubeFactoryBase
{
    [Inject]
    internal IGameObjectFactory ObjectFactory { private get; set; }

    /// <summary>Builds a cube at the world position of its grid position.</summary>
    protected GameObject CreateCube(CubeTypeID id, bool active, bool isDummy, Byte3 gridPosition)
    {
        return InstantiateCube(id, active, new Vector3(gridPosition.x, gridPosition.y, gridPosition.z), Quaternion.identity);
    }

    protected GameObject InstantiateCube(CubeTypeID id, bool active, Vector3 position, Quaternion rotation)
    {
        GameObject cube = ObjectFactory.Build(Prefabs.Cube(id));
        cube.transform.position = position;
        cube.transform.rotation = rotation;
        cube.SetActive(active);
        return cube;
    }
}
