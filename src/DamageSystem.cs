using System.Collections.Generic;

/// <summary>
/// Works out the damage of hits on cubes.
/// </summary>
internal sealed class DamageSystem
{
    /// <summary>A hit takes the cube's remaining health.</summary>
    public DamageBatch CalculateDamage(int machineId, CubeHandle cube, int retryCount, bool isLocked, float timeStamp, int sourceId)
    {
        DamageBatch batch = new DamageBatch();
        batch.damagedCubes.Add(cube, cube.health);
        return batch;
    }

    /// <summary>The batch of the damage points on the cubes of a machine.</summary>
    public DamageBatch CreateDamageBatch(int machineId, Dictionary<CubeHandle, int> damages)
    {
        DamageBatch batch = new DamageBatch();
        foreach (KeyValuePair<CubeHandle, int> pair in damages)
            batch.damagedCubes.Add(pair.Key, pair.Value);
        return batch;
    }
}
