using System.Collections.Generic;
using Svelto.IoC;

/// <summary>
/// Plays back each remote machine from its snapshots: a snapshot buffer and a SnapshotInterpolator per
/// machine, registered with the machine updaters.
/// </summary>
internal sealed class RemoteMachinePlayback
{
    const int BufferSize = 32;

    readonly Dictionary<int, RingBuffer<SnapshotFrame>> _snapshots = new Dictionary<int, RingBuffer<SnapshotFrame>>();

    [Inject] internal MachineUpdaterRegistry Updaters { private get; set; }
    [Inject] internal IServerTimeClient ServerTime { private get; set; }

    /// <summary>Starts playing back a remote machine's bodies and aim.</summary>
    public void AddMachine(int machineId, List<PhysicsBody> bodies, WeaponRaycast weaponRaycast)
    {
        RingBuffer<SnapshotFrame> snapshots = new RingBuffer<SnapshotFrame>(BufferSize);
        _snapshots[machineId] = snapshots;
        Updaters.Register(machineId, new SnapshotInterpolator(machineId, snapshots, bodies, weaponRaycast, ServerTime));
    }

    /// <summary>Buffers a snapshot received for a remote machine.</summary>
    public void OnSnapshotReceived(int machineId, SnapshotFrame snapshot)
    {
        _snapshots[machineId].Add(snapshot);
    }

    public void RemoveMachine(int machineId)
    {
        _snapshots.Remove(machineId);
        Updaters.Unregister(machineId);
    }
}
