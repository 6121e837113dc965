using UnityEngine;

/// <summary>
/// Finds the machine's cube that a ray hit.
/// </summary>
internal static class CubeRaycastUtility
{
    /// <summary>
    /// The machine whose object holds the hit transform and its cube just past the hit point along the ray;
    /// false when no machine's cube is there.
    /// </summary>
    public static bool FindHitCube(Transform hitTransform, Vector3 hitPoint, Vector3 origin, Vector3 direction, float range, CubeRegistry registry, Byte3 firingCube, ref Byte3 gridPosition, out int hitMachineId)
    {
        hitMachineId = -1;
        foreach (int machineId in registry.GetAllMachineIds())
        {
            Transform machine = registry.GetMachineTransform(machineId);
            for (Transform t = hitTransform; t != null && machine != null; t = t.parent)
            {
                if (t != machine)
                    continue;
                Byte3 position = machine.ToGridPosition(hitPoint + direction.normalized * 0.01f);
                if (registry.GetEntities(machineId).GetCube(position) == null)
                    return false;
                gridPosition = position;
                hitMachineId = machineId;
                return true;
            }
        }
        return false;
    }
}
