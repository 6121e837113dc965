/*
 * Merges damage and heal results for a list of beam targets into one dictionary keyed by machine
 * index. Each public method loops over the targets and skips machines that CubeRegistry no longer
 * reports. For the rest, it asks DamageSystem or CubeDamageRouter for a DamageBatch on the cube at
 * the target's grid position. It then either stores that batch or folds its per-cube points into
 * the batch already stored for that machine.
 */
using System;
using System.Collections.Generic;

internal sealed class HitEffectApplier
{
    DamageSystem _damageSystem;
    CubeDamageRouter _healSystem;
    CubeRegistry _cubeRegistry;

    public HitEffectApplier()
    {
    }

    [Svelto.IoC.Inject]
    internal DamageSystem DamageSystem
    {
        private get { return _damageSystem; }
        set { _damageSystem = value; }
    }

    [Svelto.IoC.Inject]
    internal CubeDamageRouter HealSystem
    {
        private get { return _healSystem; }
        set { _healSystem = value; }
    }

    [Svelto.IoC.Inject]
    internal CubeRegistry CubeRegistry
    {
        private get { return _cubeRegistry; }
        set { _cubeRegistry = value; }
    }

    public void ApplyDamageEvents(Dictionary<int, DamageBatch> results, float timeStamp, int sourceId, List<TargetInfo> targets)
    {
        // An exception while handling one target is caught and dropped, so the remaining targets
        // are still processed and results keeps whatever was added before.
        foreach (TargetInfo target in targets)
        {
            try
            {
                if (CubeRegistry.MachineExists(target.index))
                {
                    ApplyDamageEvent(target, ref results, timeStamp, sourceId);
                }
            }
            catch (Exception)
            {
            }
        }
    }

    public void ApplyHealEvents(Dictionary<int, DamageBatch> results, float timeStamp, int sourceId, List<TargetInfo> targets)
    {
        foreach (TargetInfo target in targets)
        {
            try
            {
                if (CubeRegistry.MachineExists(target.index))
                {
                    ApplyHealEvent(target, ref results, timeStamp, sourceId);
                }
            }
            catch (Exception)
            {
            }
        }
    }

    void ApplyDamageEvent(TargetInfo target, ref Dictionary<int, DamageBatch> results, float timeStamp, int sourceId)
    {
        EntityRegistry entities = CubeRegistry.GetEntities(target.index);
        CubeEntity cube = entities.GetCube(target.position);

        if (!cube.GetHandle().IsDestroyed())
        {
            // Destroyed cubes are skipped entirely and add nothing to results.
            DamageBatch batch = DamageSystem.CalculateDamage(target.index, cube.GetHandle(), target.retryCount, target.isLocked, timeStamp, sourceId);
            if (!results.ContainsKey(target.index))
            {
                // The first batch for a machine is stored as is, so later merges for that index
                // write into this batch's damagedCubes.
                results.Add(target.index, batch);
            }
            else
            {
                // A cube that appears twice for one machine adds up its points.
                foreach (KeyValuePair<CubeHandle, int> pair in batch.damagedCubes)
                {
                    int points;
                    results[target.index].damagedCubes.TryGetValue(pair.Key, out points);
                    // TryGetValue leaves points at 0 for a handle not yet stored, so a handle
                    // holding 10 that receives 5 ends at 15, while a new handle starts at its
                    // incoming value.
                    results[target.index].damagedCubes[pair.Key] = points + pair.Value;
                }
            }
        }
    }

    void ApplyHealEvent(TargetInfo target, ref Dictionary<int, DamageBatch> results, float timeStamp, int sourceId)
    {
        EntityRegistry entities = CubeRegistry.GetEntities(target.index);
        CubeEntity cube = entities.GetCube(target.position);

        // No destroyed check is made on this path; a null batch from ApplyDamage means there is
        // nothing to record.
        DamageBatch batch = HealSystem.ApplyDamage(target.index, cube.GetHandle(), target.retryCount, target.isLocked, timeStamp, sourceId);
        if (batch != null)
        {
            if (!results.ContainsKey(target.index))
            {
                results.Add(target.index, batch);
            }
            else
            {
                // Same merge as for damage: points for a repeated cube handle are summed, and new
                // handles are inserted.
                foreach (KeyValuePair<CubeHandle, int> pair in batch.damagedCubes)
                {
                    int points;
                    results[target.index].damagedCubes.TryGetValue(pair.Key, out points);
                    results[target.index].damagedCubes[pair.Key] = points + pair.Value;
                }
            }
        }
    }
}
