/*
 * Keeps one updater per machine id and drives all of them from the frame tick and the fixed-frame
 * tick.
 */
using System.Collections.Generic;

internal sealed class MachineUpdaterRegistry : Framework.Tick.ITickable, Framework.Tick.IFixedTickable
{
    private Dictionary<int, IMachineUpdater> _updaters = new Dictionary<int, IMachineUpdater>();

    public bool Contains(int machineId)
    {
        return _updaters.ContainsKey(machineId);
    }

    /// <summary>
    /// Registering an id that is already present replaces its updater rather than adding a second
    /// one.
    /// </summary>
    public void Register(int machineId, IMachineUpdater updater)
    {
        if (!_updaters.ContainsKey(machineId))
        {
            _updaters.Add(machineId, updater);
        }
        else
        {
            _updaters[machineId] = updater;
        }
    }

    /// <summary>
    /// Unregistering an unknown id does nothing.
    /// </summary>
    public void Unregister(int machineId)
    {
        if (_updaters.ContainsKey(machineId))
        {
            _updaters.Remove(machineId);
        }
    }

    /// <summary>
    /// Returns null for an unknown id instead of throwing.
    /// </summary>
    public IMachineUpdater Get(int machineId)
    {
        if (_updaters.ContainsKey(machineId))
        {
            return _updaters[machineId];
        }
        return null;
    }

    /// <summary>Ticks every registered updater, once a frame.</summary>
    public void Tick(float deltaTime)
    {
        // Updaters must not register or unregister machines from inside Tick or FixedTick, because
        // changing a Dictionary while its Values are enumerated throws InvalidOperationException.
        foreach (IMachineUpdater updater in _updaters.Values)
            updater.Tick(deltaTime);
    }

    /// <summary>Ticks every registered updater, once a fixed frame.</summary>
    public void FixedTick(float deltaTime)
    {
        foreach (IMachineUpdater updater in _updaters.Values)
            updater.FixedTick(deltaTime);
    }
}
