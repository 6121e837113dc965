using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays back recorded snapshots by interpolating body poses and aim between consecutive frames.
/// Recorded inputs are re-dispatched as they fall within each tick.
/// </summary>
internal sealed class ReplayInterpolator : IMachineUpdater
{
    private EventBus eventBus;
    private RingBuffer<SnapshotFrame> snapshots;
    private RingBuffer<InputFrame> inputs;

    private List<PhysicsBody> bodies;

    private WeaponRaycast weaponRaycast;

    private int playerId;

    private int frameIndex;
    private float elapsed;
    private float currentTime;

    public ReplayInterpolator(
        int playerId,
        RingBuffer<SnapshotFrame> snapshots,
        RingBuffer<InputFrame> inputs,
        EventBus eventBus,
        List<PhysicsBody> bodies,
        WeaponRaycast weaponRaycast
    )
    {
        this.eventBus = eventBus;
        this.playerId = playerId;
        this.snapshots = snapshots;
        this.inputs = inputs;
        this.bodies = bodies;
        this.weaponRaycast = weaponRaycast;
    }

    public void SetPing(float ping)
    {}

    public float GetCurrentTime()
    {
        return currentTime;
    }

    /// <summary>
    /// Positions are set on each fixed tick. Ping and the variable tick are not used.
    /// </summary>
    public void FixedTick(float deltaTime)
    {
        if(snapshots == null || bodies == null)
        {
            return;
        }

        int q   = snapshots.Capacity();
        int n   = snapshots.WriteIndex();
        int o   = (frameIndex + 1) % q;

        // Stops when the next frame is not yet written, so playback never reads past the write
        // index.
        if (o == n
            || frameIndex == n)
        {
            return;
        }

        SnapshotFrame  c;
        int d   = 0;
        float e;
        SnapshotFrame  g;

        c       = snapshots.Get(frameIndex);
        g       = snapshots.Get(o);
        // If two snapshots share a timestamp, e is zero and the interpolation factor becomes
        // infinite or NaN.
        e       = g.timeStamp - c.timeStamp;
        
        // Bodies pair with bodyStates by order. A null body is skipped without advancing d, so the
        // next body takes its slot.
        foreach(PhysicsBody i in bodies)
        {
            if (i.body == null)
            {
                continue;
            }

            Vector3     s   =
                Vector3.Lerp(
                    c.bodyStates[d].position,
                    g.bodyStates[d].position,
                    elapsed / e
                );

            Quaternion  r   =
                Quaternion.Slerp(
                    c.bodyStates[d].rotation,
                    g.bodyStates[d].rotation,
                    elapsed / e
                );

            i.body.position     = s;
            i.body.rotation     = r;
            d++;
        }

        Vector3 v  =
                Vector3.Lerp(
                    c.aimState.point,
                    g.aimState.point,
                    elapsed / e
                );

        weaponRaycast.targetPoint  = v;
        currentTime             = c.timeStamp + elapsed;

        // Takes the inputs whose time falls in this tick's window from the current playback time.
        InputFrame[]    m   =
                inputs.GetRange(
                        c.timeStamp + elapsed,
                        c.timeStamp + elapsed + deltaTime
                       );

        foreach (InputFrame b in m)
        {
            Print.Log(StringDecryptor.GetString(-2055337060) + b.horizontalAxis
                      + StringDecryptor.GetString(-2055305373) + b.forwardAxis);

            eventBus.Dispatch(
                                            NetworkEvents
                                                .NetworkEvent
                                                .
                                                OnPlayerInputChanged,

                                            playerId,

                                            new PlayerInputEvent(playerId, new MovementInput(
                                                        b.horizontalAxis,
                                                        b.forwardAxis,
                                                        b.moveUpwards,
                                                        b.moveDown,
                                                        b.toggleLight
                                                    ),
                                                    new PulseInput(b.pulseAR)
                                                  )
                                       );
        }

        elapsed     += deltaTime;

        // Carrying the leftover keeps playback in step when a tick overshoots a frame boundary.
        // Only one frame is advanced per tick, even if the overshoot spans more.
        if (elapsed >= e)
        {
            elapsed -= e;
            frameIndex++;

            if (frameIndex >= snapshots.Capacity())
            {
                frameIndex = 0;
            }
        }
    }

    public void Tick(float deltaTime)
    {}
}
