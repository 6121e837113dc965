using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Routes heals to damaged cubes.
/// </summary>
internal sealed class CubeDamageRouter
{
    /// <summary>A heal restores the cube's missing health; null when it has none missing.</summary>
    public DamageBatch ApplyDamage(int machineId, CubeHandle cube, int retryCount, bool isLocked, float timeStamp, int sourceId)
    {
        int missing = cube.maxHealth - cube.health;
        if (missing <= 0)
            return null;
        DamageBatch batch = new DamageBatch();
        batch.damagedCubes.Add(cube, missing);
        return batch;
    }

    /// <summary>Adds heal points on a cube to heals, up to the health that the cube is missing.</summary>
    public void CollectDamage(int machineId, CubeHandle cube, int heal, CubeRegistry registry, ref Dictionary<CubeHandle, int> heals)
    {
        int total;
        heals.TryGetValue(cube, out total);
        total = Mathf.Min(total + heal, cube.maxHealth - cube.health);
        if (total > 0)
            heals[cube] = total;
    }

    /// <summary>The batch of the heal points on the cubes of a machine.</summary>
    public DamageBatch CreateImpact(int machineId, Dictionary<CubeHandle, int> heals)
    {
        DamageBatch batch = new DamageBatch();
        foreach (KeyValuePair<CubeHandle, int> pair in heals)
            batch.damagedCubes.Add(pair.Key, pair.Value);
        return batch;
    }

    /// <summary>Adds a heal target of machineId for each cube of the batch, with its points.</summary>
    public void BuildDamageEntries(int machineId, DamageBatch batch, ref List<TargetInfo> targets, CubeRegistry registry)
    {
        ShotSource.AddDamageEntries(machineId, batch, ref targets, registry);
    }
}
