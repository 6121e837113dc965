using System.Collections.Generic;
using Svelto.DataStructures;
using Svelto.IoC;

/// <summary>
/// The machines of the match by id, each with its cubes and team, which one is the local player's, and
/// which are dead: killed and not registered again since.
/// </summary>
internal sealed class CubeRegistry
{
    readonly Dictionary<int, EntityRegistry> _machines = new Dictionary<int, EntityRegistry>();
    readonly Dictionary<int, int> _teams = new Dictionary<int, int>();
    readonly HashSet<int> _dead = new HashSet<int>();
    int _localPlayerId = -1;

    [Inject] internal IGameEvents GameEvents { private get; set; }

    void OnDependenciesInjected()
    {
        GameEvents.AddOnRobotKilledListener(OnRobotKilled);
    }

    void OnRobotKilled(int machineId, FasterList<CubeHandle> cubes, bool hasLocalPlayerKilled)
    {
        _dead.Add(machineId);
    }

    /// <summary>Adds a machine and its cubes to the match.</summary>
    public void RegisterMachine(int machineId, EntityRegistry entities)
    {
        _machines[machineId] = entities;
        _dead.Remove(machineId);
    }

    public void SetTeam(int machineId, int teamId)
    {
        _teams[machineId] = teamId;
    }

    public int GetTeam(int machineId)
    {
        return _teams[machineId];
    }

    public bool IsPlayerDead(int machineId)
    {
        return _dead.Contains(machineId);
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
