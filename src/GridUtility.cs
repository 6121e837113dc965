using UnityEngine;

/// <summary>
/// Grid positions of machines' cubes: their keys, their cubes and where they are in the world.
/// </summary>
internal static class GridUtility
{
    /// <summary>The key of a grid position in a machine's tables.</summary>
    public static int GridKey(this Byte3 position)
    {
        return position.x | position.y << 8 | position.z << 16;
    }

    /// <summary>Where the grid position of the machine whose transform this is lies in the world.</summary>
    public static Vector3 ToLocalPosition(this Transform machine, Byte3 position)
    {
        return machine.TransformPoint(new Vector3(position.x, position.y, position.z));
    }

    /// <summary>The grid position of the machine's cell that a world point is in.</summary>
    public static Byte3 ToGridPosition(this Transform machine, Vector3 point)
    {
        Vector3 local = machine.InverseTransformPoint(point);
        return new Byte3((byte)Mathf.RoundToInt(local.x), (byte)Mathf.RoundToInt(local.y), (byte)Mathf.RoundToInt(local.z));
    }

    /// <summary>The handle of a machine's cube at a grid position, or null.</summary>
    public static CubeHandle GetCubeAt(Byte3 position, int machineId, CubeRegistry registry)
    {
        CubeEntity cube = registry.GetEntities(machineId).GetCube(position);
        return cube == null ? null : cube.GetHandle();
    }

    public static Vector3 GetCubeWorldPosition(Byte3 position, int machineId, CubeRegistry registry)
    {
        return registry.GetMachineTransform(machineId).ToLocalPosition(position);
    }
}
