/*
 * Checks snapshot playback for remote machines and replays: a SnapshotInterpolator and a
 * ReplayInterpolator, once registered in the MachineUpdaterRegistry, place bodies and the aim
 * point between recorded frames on each step. Frame builds snapshots whose positions and aim point
 * all grow with one value, so a position read back shows the time that was played.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PlaybackTests
{
    static Rigidbody AddBody(bool isKinematic)
    {
        Rigidbody body = new GameObject("body").AddComponent<Rigidbody>();
        body.isKinematic = isKinematic;
        return body;
    }

    static SnapshotFrame Frame(float timeStamp, float x)
    {
        // Two body states and an aim point, each scaled by x, so any value read back gives the
        // interpolated x directly.
        SnapshotFrame frame = new SnapshotFrame { timeStamp = timeStamp, bodyStates = new[] { new BodyState(new Vector3(x, 0f, 0f), Quaternion.identity), new BodyState(new Vector3(0f, x, 0f), Quaternion.Euler(0f, x, 0f)) } };
        frame.aimState.point = new Vector3(0f, 0f, x);
        return frame;
    }

    /// <summary>A remote machine's interpolator on the game's server clock, as a receiver of its snapshots builds it.</summary>
    static SnapshotInterpolator Interpolator(TestGame game, RingBuffer<SnapshotFrame> snapshots, List<PhysicsBody> bodies, WeaponRaycast aim)
    {
        return new SnapshotInterpolator(5, snapshots, bodies, aim, game.Get<IServerTimeClient>());
    }

    [Fact]
    public void RemoteMachinesPlayTheirSnapshotsBackOnTheLocalClockEachFixedFrame()
    {
        TestGame game = new TestGame();
        Rigidbody moved = AddBody(false);
        Rigidbody placed = AddBody(true);
        WeaponRaycast aim = new GameObject("aim").AddComponent<WeaponRaycast>();
        RingBuffer<SnapshotFrame> snapshots = new RingBuffer<SnapshotFrame>(32);
        // The null body in the middle does not use up a state: the placed body, third in the list,
        // gets the second state.
        SnapshotInterpolator interpolator = Interpolator(game, snapshots, new List<PhysicsBody> { new PhysicsBody(moved), new PhysicsBody(null), new PhysicsBody(placed) }, aim);
        game.Get<MachineUpdaterRegistry>().Register(5, interpolator);
        // Frame i is at i × 0.1 s with value i, so the value at time t is 10t.
        for (int i = 0; i < 20; i++)
            snapshots.Add(Frame(i * 0.1f, i));

        game.Step(2);

        Assert.Equal(2 * TestGame.FrameTime, interpolator.GetCurrentTime(), 4);
        // 1/3 means time 1/30 s on that 10-units-a-second track, which equals the two frames of
        // current time asserted above.
        Assert.Equal(new Vector3(1f / 3f, 0f, 0f), moved.position);
        Assert.Equal(new Vector3(0f, 1f / 3f, 0f), placed.position);
        Assert.Equal(Quaternion.Euler(0f, 1f / 3f, 0f), placed.rotation);
        Assert.Equal(new Vector3(0f, 0f, 1f / 3f), aim.targetPoint);
        // 1.9 s is the span from the first snapshot to the last (19 × 0.1), and 19 is the number
        // of gaps between the 20 snapshots.
        Assert.Equal(1.9f / 19f * Network.sendRate, interpolator.GetPlaybackRate(), 4);
    }

    [Fact]
    public void ReplayInterpolatesBetweenRecordedFramesAndStepsOnWhenTheTimePassesOne()
    {
        TestGame game = new TestGame();
        Rigidbody body = AddBody(false);
        WeaponRaycast aim = new GameObject("aim").AddComponent<WeaponRaycast>();
        RingBuffer<SnapshotFrame> snapshots = new RingBuffer<SnapshotFrame>(4);
        snapshots.Add(Frame(0f, 0f));
        snapshots.Add(Frame(0.03f, 3f));
        snapshots.Add(Frame(0.06f, 6f));
        ReplayInterpolator replay = new ReplayInterpolator(9, snapshots, new RingBuffer<InputFrame>(4), game.Get<EventBus>(), new List<PhysicsBody> { new PhysicsBody(body) }, aim);
        game.Get<MachineUpdaterRegistry>().Register(9, replay);

        game.Step(2);

        Assert.Equal(0.04f, replay.GetCurrentTime(), 4);
        // Time 0.04 lies between frames at 0.03 (value 3) and 0.06 (value 6): 3 + (0.01 / 0.03) ×
        // 3 = 4.
        Assert.Equal(new Vector3(4f, 0f, 0f), body.position);
        Assert.Equal(new Vector3(0f, 0f, 4f), aim.targetPoint);
    }

    [Fact]
    public void MachineUpdatersAreRegisteredReplacedAndUnregisteredPerMachine()
    {
        TestGame game = new TestGame();
        MachineUpdaterRegistry updaters = game.Get<MachineUpdaterRegistry>();
        WeaponRaycast aim = new GameObject("aim").AddComponent<WeaponRaycast>();

        updaters.Register(5, Interpolator(game, new RingBuffer<SnapshotFrame>(32), new List<PhysicsBody>(), aim));
        IMachineUpdater first = updaters.Get(5);
        // Registering a second updater under the same id replaces the first.
        updaters.Register(5, Interpolator(game, new RingBuffer<SnapshotFrame>(32), new List<PhysicsBody>(), aim));
        Assert.NotNull(updaters.Get(5));
        Assert.NotSame(first, updaters.Get(5));
        Assert.Null(updaters.Get(6));

        updaters.Unregister(5);
        Assert.False(updaters.Contains(5));
        Assert.Null(updaters.Get(5));
    }
}
