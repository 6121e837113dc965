/*
 * Replays a recorded player by blending between stored snapshots on each fixed tick. FixedTick
 * reads the snapshot at frameIndex and the next one in the ring buffer. It moves each physics body
 * and the weapon aim point part of the way between them, by elapsed over the frame's duration. It
 * then dispatches the recorded inputs whose times fall in this tick. elapsed and frameIndex carry
 * the playback position across ticks, while Tick and SetPing do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

internal sealed class ReplayInterpolator : IMachineUpdater
{
    private EventBus eventBus;
    private RingBuffer<SnapshotFrame> snapshots;
    private RingBuffer<InputFrame> inputs;

    private List<PhysicsBody> bodies;

    private WeaponRaycast weaponRaycast;

    private int playerId;

    /// <summary>
    /// frameIndex is the ring-buffer slot of the earlier of the two snapshots being blended, and
    /// elapsed is the time past that snapshot's timestamp.
    /// </summary>
    private int frameIndex;
    private float elapsed;
    /// <summary>
    /// Playback time: the current snapshot's timestamp plus elapsed, as returned by GetCurrentTime.
    /// </summary>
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

    public void FixedTick(float deltaTime)
    {
        if(snapshots == null || bodies == null)
        {
            return;
        }

        int capacity = snapshots.Capacity();
        int writeIndex = snapshots.WriteIndex();
        // The next slot wraps at capacity. For example, with capacity 8 and frameIndex 7 it is 0.
        int nextIndex = (frameIndex + 1) % capacity;

        // Playback pauses while either slot equals the write index, so it never moves past the
        // writer.
        if (nextIndex == writeIndex
            || frameIndex == writeIndex)
        {
            return;
        }

        SnapshotFrame currentFrame;
        int bodyIndex = 0;
        float frameDuration;
        SnapshotFrame nextFrame;

        currentFrame = snapshots.Get(frameIndex);
        nextFrame = snapshots.Get(nextIndex);
        // If two snapshots share a timestamp, frameDuration is zero and the interpolation factor becomes
        // infinite or NaN.
        frameDuration = nextFrame.timeStamp - currentFrame.timeStamp;
        
        // Bodies pair with bodyStates by order. A null body is skipped without advancing bodyIndex, so the
        // next body takes its slot.
        foreach(PhysicsBody physicsBody in bodies)
        {
            if (physicsBody.body == null)
            {
                continue;
            }

            // The blend factor is elapsed / frameDuration. For example, 0.05 into a 0.1 frame
            // gives 0.5, halfway between the two states.
            Vector3 position =
                Vector3.Lerp(
                    currentFrame.bodyStates[bodyIndex].position,
                    nextFrame.bodyStates[bodyIndex].position,
                    elapsed / frameDuration
                );

            Quaternion rotation =
                Quaternion.Slerp(
                    currentFrame.bodyStates[bodyIndex].rotation,
                    nextFrame.bodyStates[bodyIndex].rotation,
                    elapsed / frameDuration
                );

            physicsBody.body.position = position;
            physicsBody.body.rotation = rotation;
            bodyIndex++;
        }

        Vector3 aimPoint =
                Vector3.Lerp(
                    currentFrame.aimState.point,
                    nextFrame.aimState.point,
                    elapsed / frameDuration
                );

        weaponRaycast.targetPoint = aimPoint;
        // currentTime is taken before elapsed advances for this tick.
        currentTime = currentFrame.timeStamp + elapsed;

        // Inputs are fetched for the span this tick covers, from the current playback time to
        // deltaTime later.
        InputFrame[] frameInputs =
                inputs.GetRange(
                        currentFrame.timeStamp + elapsed,
                        currentFrame.timeStamp + elapsed + deltaTime
                       );

        foreach (InputFrame input in frameInputs)
        {
            Print.Log(StringDecryptor.GetString(-2055337060) + input.horizontalAxis
                      + StringDecryptor.GetString(-2055305373) + input.forwardAxis);

            // Each recorded input is rebuilt as a PlayerInputEvent for playerId and dispatched on
            // OnPlayerInputChanged.
            eventBus.Dispatch(
                                            NetworkEvents
                                                .NetworkEvent
                                                .
                                                OnPlayerInputChanged,

                                            playerId,

                                            new PlayerInputEvent(playerId, new MovementInput(
                                                        input.horizontalAxis,
                                                        input.forwardAxis,
                                                        input.moveUpwards,
                                                        input.moveDown,
                                                        input.toggleLight
                                                    ),
                                                    new PulseInput(input.pulseAR)
                                                  )
                                       );
        }

        // Advancing only after the dispatch makes the next tick's input span start where this one
        // ended.
        elapsed     += deltaTime;

        // At most one snapshot is passed per tick, and leftover time carries over. For example,
        // elapsed 0.12 with a duration of 0.1 starts the next frame at 0.02.
        if (elapsed >= frameDuration)
        {
            elapsed -= frameDuration;
            frameIndex++;

            // Wraps back to the first slot of the ring buffer.
            if (frameIndex >= snapshots.Capacity())
            {
                frameIndex = 0;
            }
        }
    }

    public void Tick(float deltaTime)
    {}
}
