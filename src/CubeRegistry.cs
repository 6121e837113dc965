using System.Collections.Generic;

/// <summary>
/// The machines of the match by id, each with its cubes, and which one is the local player's.
/// </summary>
internal sealed class CubeRegistry
{
    readonly Dictionary<int, EntityRegistry> _machines = new Dictionary<int, EntityRegistry>();
    int _localPlayerId = -1;

    /// <summary>Adds a machine and its cubes to the match.</summary>
    public void RegisterMachine(int machineId, EntityRegistry entities)
    {
        _machines[machineId] = entities;
    }

    /// <summary>Sets which machine is the local player's.</summary>
    public void SetLocalPlayerId(int machineId)
    {
        _localPlayerId = machineId;
    }

    public int GetLocalPlayerId()
    {
        return _localPlayerId;
    }

    /// <summary>Ready once the local player's machine is registered.</summary>
    public bool IsReady()
    {
        return _machines.ContainsKey(_localPlayerId);
    }

    public bool MachineExists(int machineId)
    {
        return _machines.ContainsKey(machineId);
    }

    /// <summary>The cubes of a machine.</summary>
    public EntityRegistry GetEntities(int machineId)
    {
        return _machines[machineId];
    }

    /// <summary>The ids of the machines in the match.</summary>
    public ICollection<int> GetActiveMachines()
    {
        return _machines.Keys;
    }
}
