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
}
