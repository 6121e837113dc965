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
}
