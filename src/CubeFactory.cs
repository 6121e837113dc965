/*
 * Builds cube GameObjects by type through the inherited factory methods. It makes static cubes at
 * a given position and rotation, ordinary cubes, and dummy cubes that then lose some child objects
 * marked with DestroyOnDummyCube.
 */
using UnityEngine;
using Svelto.Factories;

internal sealed class CubeFactory : CubeFactoryBase, ICubeFactory, IEditorCubeFactory
{
    public CubeFactory()
    {
    }

    public GameObject BuildStaticCube(CubeTypeID id, Vector3 position, Quaternion rotation)
    {
        var go = InstantiateCube(id, true, position, rotation);
        return go;
    }

    public GameObject BuildCube(CubeTypeID id)
    {
        return base.CreateCube(id, true, false, default(Byte3));
    }

    public GameObject BuildDummyCube(CubeTypeID id, bool noTargetCube)
    {
        // Dummy cubes pass true as the third CreateCube argument, and DestroyOnDummyCubes then
        // prunes the result.
        var go = base.CreateCube(id, true, true, default(Byte3));
        DestroyOnDummyCubes(go, noTargetCube);
        return go;
    }

    void DestroyOnDummyCubes(GameObject go, bool ignoreTargetCube)
    {
        var allDestroyOnDummyCubes = go.GetComponentsInChildren<DestroyOnDummyCube>();
        for (int i = 0; i < allDestroyOnDummyCubes.Length; ++i)
        {
            var destroyOnDummyCube = allDestroyOnDummyCubes[i];
            // With ignoreTargetCube set, only markers flagged alwaysHide are destroyed; otherwise
            // every marker's GameObject is destroyed.
            if (ignoreTargetCube && !destroyOnDummyCube.alwaysHide) continue;
            GameObject.Destroy(destroyOnDummyCube.gameObject);
        }
    }
}
