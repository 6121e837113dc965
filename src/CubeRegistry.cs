using System.Collections.Generic;
using Svelto.DataStructures;
using Svelto.IoC;
using UnityEngine;

/// <summary>
/// The machines of the match by id, each with its cubes and team, which one is the local player's, and
/// which are dead: killed and not registered again since.
/// </summary>
internal sealed class CubeRegistry
{
    readonly Dictionary<int, EntityRegistry> _machines = new Dictionary<int, EntityRegistry>();
    readonly Dictionary<int, int> _teams = new Dictionary<int, int>();
    readonly Dictionary<int, List<Mech>> _mechs = new Dictionary<int, List<Mech>>();
    readonly Dictionary<int, Dictionary<int, WeaponSlot>> _weaponSlots = new Dictionary<int, Dictionary<int, WeaponSlot>>();
    readonly HashSet<int> _removed = new HashSet<int>();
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

    /// <summary>Adds a machine of a team, with its cubes and its body.</summary>
    public void RegisterMachine(int machineId, EntityRegistry entities, int team, Rigidbody body)
    {
        RegisterMachine(machineId, entities);
        SetTeam(machineId, team);
        _mechs[machineId] = new List<Mech> { new Mech(body) };
    }

    /// <summary>Takes a machine out of the match.</summary>
    public void RemoveMachine(int machineId)
    {
        _machines.Remove(machineId);
        _removed.Add(machineId);
    }

    public bool IsMachineRemoved(int machineId)
    {
        return _removed.Contains(machineId);
    }

    /// <summary>A machine counts as dead when its player is dead or it is no longer in the match.</summary>
    public bool IsConsideredDead(int machineId)
    {
        return IsPlayerDead(machineId) || !MachineExists(machineId);
    }

    /// <summary>The machine that a player drives: a player's machine has the player's id.</summary>
    public int GetMachineId(PlayerObject player)
    {
        return player.playerId;
    }

    public bool IsLocalMachine(int machineId)
    {
        return machineId == _localPlayerId;
    }

    /// <summary>On the local player's team.</summary>
    public bool IsAllyMachine(int machineId)
    {
        return GetTeam(machineId) == GetTeam(_localPlayerId);
    }

    public List<int> GetAllMachineIds()
    {
        return new List<int>(_machines.Keys);
    }

    /// <summary>The transform of a machine's first body, or null when the machine is gone.</summary>
    public Transform GetMachineTransform(int machineId)
    {
        List<Mech> mechs;
        return MachineExists(machineId) && _mechs.TryGetValue(machineId, out mechs) ? mechs[0].rb.transform : null;
    }

    /// <summary>The bodies of a player's machine.</summary>
    public List<Mech> GetMechansByPlayerID(int playerId)
    {
        return _mechs[playerId];
    }

    /// <summary>The weapons of a player's machine by the grid key of their cubes.</summary>
    public Dictionary<int, WeaponSlot> GetGridControllerArray(int playerId)
    {
        Dictionary<int, WeaponSlot> slots;
        if (!_weaponSlots.TryGetValue(playerId, out slots))
            _weaponSlots[playerId] = slots = new Dictionary<int, WeaponSlot>();
        return slots;
    }
}
