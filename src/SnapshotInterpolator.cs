/*
 * Plays back a remote machine's physics bodies from a ring buffer of timestamped snapshots,
 * running on a local clock seeded from server time. Tick advances that clock. Once at least 20
 * valid frames are buffered, FixedTick keeps the clock inside the buffered time range, moves each
 * body to the position and rotation interpolated at that time, and sets the weapon's aim point the
 * same way. Frames with a negative timestamp count as empty for the range and the frame count, but
 * the interpolation searches consider every frame.
 */
using System.Collections.Generic;
using UnityEngine;

internal sealed class SnapshotInterpolator : IMachineUpdater
{
  private RingBuffer<SnapshotFrame> _frames;
  private List<PhysicsBody> _bodies;
  private WeaponRaycast _weaponRaycast;
  private float _clientTime;
  private int _machineId = -1;

  public SnapshotInterpolator(int machineId, RingBuffer<SnapshotFrame> frames, List<PhysicsBody> bodies, WeaponRaycast weaponRaycast, IServerTimeClient serverTimeClient)
  {
    _machineId = machineId;
    _frames = frames;
    _bodies = bodies;
    _weaponRaycast = weaponRaycast;
    _clientTime = serverTimeClient.time;
  }

  public void SetPing(float newserverPing)
  {
  }

  public float GetCurrentTime()
  {
    return _clientTime;
  }

  /// <summary>
  /// Finds the latest frame at or before time and the earliest frame after it, then blends them by
  /// t. Example: frames at 1.0 and 1.1 with time 1.05 give t = 0.5. With only one side found, the
  /// position holds at that frame; with neither, it is zero.
  /// </summary>
  private Vector3 InterpolatePosition(int index, float time)
  {
    SnapshotFrame previous = null;
    SnapshotFrame next = null;
    float previousTime = float.MinValue;
    float nextTime = float.MaxValue;
    int count = _frames.GetCount();
    for (int i = 0; i < count; ++i)
    {
      SnapshotFrame frame = _frames.Get(i);
      if (frame.timeStamp > time && frame.timeStamp < nextTime)
      {
        next = frame;
        nextTime = frame.timeStamp;
      }
      if (frame.timeStamp <= time && frame.timeStamp > previousTime)
      {
        previous = frame;
        previousTime = frame.timeStamp;
      }
    }
    // t is only meaningful when both frames exist; the early returns below cover the other cases
    // before t is used.
    float t = (time - previousTime) / (nextTime - previousTime);
    if (previous == null && next != null)
      return next.bodyStates[index].position;
    if (previous != null && next == null)
      return previous.bodyStates[index].position;
    if (next == null && previous == null)
      return Vector3.zero;
    return Vector3.Lerp(previous.bodyStates[index].position, next.bodyStates[index].position, t);
  }

  /// <summary>
  /// Uses the same frame search as InterpolatePosition, blending rotations with Slerp and falling
  /// back to identity when no frame exists.
  /// </summary>
  private Quaternion InterpolateRotation(int index, float time)
  {
    SnapshotFrame previous = null;
    SnapshotFrame next = null;
    float previousTime = float.MinValue;
    float nextTime = float.MaxValue;
    int count = _frames.GetCount();
    for (int i = 0; i < count; ++i)
    {
      SnapshotFrame frame = _frames.Get(i);
      if (frame.timeStamp > time && frame.timeStamp < nextTime)
      {
        next = frame;
        nextTime = frame.timeStamp;
      }
      if (frame.timeStamp <= time && frame.timeStamp > previousTime)
      {
        previous = frame;
        previousTime = frame.timeStamp;
      }
    }
    float t = (time - previousTime) / (nextTime - previousTime);
    if (previous == null && next != null)
      return next.bodyStates[index].rotation;
    if (previous != null && next == null)
      return previous.bodyStates[index].rotation;
    if (next == null && previous == null)
      return Quaternion.identity;
    return Quaternion.Slerp(previous.bodyStates[index].rotation, next.bodyStates[index].rotation, t);
  }

  /// <summary>
  /// Uses the same frame search, applied to the frame's single aim point rather than to a body
  /// state.
  /// </summary>
  private Vector3 InterpolateAimPoint(float time)
  {
    SnapshotFrame previous = null;
    SnapshotFrame next = null;
    float previousTime = float.MinValue;
    float nextTime = float.MaxValue;
    int count = _frames.GetCount();
    for (int i = 0; i < count; ++i)
    {
      SnapshotFrame frame = _frames.Get(i);
      if (frame.timeStamp > time && frame.timeStamp < nextTime)
      {
        next = frame;
        nextTime = frame.timeStamp;
      }
      if (frame.timeStamp <= time && frame.timeStamp > previousTime)
      {
        previous = frame;
        previousTime = frame.timeStamp;
      }
    }
    float t = (time - previousTime) / (nextTime - previousTime);
    if (previous == null && next != null)
      return next.aimState.point;
    if (previous != null && next == null)
      return previous.aimState.point;
    if (next == null && previous == null)
      return Vector3.zero;
    return Vector3.Lerp(previous.aimState.point, next.aimState.point, t);
  }

  private float GetNewestTimeStamp()
  {
    float newest = float.MinValue;
    bool found = false;
    int count = _frames.GetCount();
    for (int i = 0; i < count; ++i)
    {
      SnapshotFrame frame = _frames.Get(i);
      // Negative timestamps are skipped; -1 is returned when no frame qualifies.
      if (frame.timeStamp >= 0f && frame.timeStamp > newest)
      {
        newest = frame.timeStamp;
        found = true;
      }
    }
    if (found)
      return newest;
    return -1f;
  }

  private float GetOldestTimeStamp()
  {
    float oldest = float.MaxValue;
    bool found = false;
    int count = _frames.GetCount();
    for (int i = 0; i < count; ++i)
    {
      SnapshotFrame frame = _frames.Get(i);
      if (frame.timeStamp >= 0f && frame.timeStamp < oldest)
      {
        oldest = frame.timeStamp;
        found = true;
      }
    }
    if (found)
      return oldest;
    return -1f;
  }

  private int CountValidFrames()
  {
    int validCount = 0;
    int index = 0;
    for (int count = _frames.GetCount(); index != count; ++index)
    {
      if (_frames.Get(index).timeStamp >= 0f)
        ++validCount;
    }
    return validCount;
  }

  public void Tick(float seconds)
  {
    _clientTime += seconds;
  }

  /// <summary>
  /// Ratio of the average spacing of buffered frames to the send interval. Example: span 1s over 21
  /// frames at sendRate 20 gives 0.05 / 0.05 = 1.
  /// </summary>
  public float GetPlaybackRate()
  {
    float rate = 1f;
    float newest = GetNewestTimeStamp();
    float oldest = GetOldestTimeStamp();
    int count = CountValidFrames();
    float span = newest - oldest;
    // Returns 1 when the frames span almost no time or fewer than two are valid, which also keeps
    // the division defined.
    if (span > 0.001f && count > 1)
      rate = span / (float) (count - 1) / (1f / Network.sendRate);
    return rate;
  }

  public void FixedTick(float seconds)
  {
    if (_frames == null || _bodies == null)
      return;
    float newest = GetNewestTimeStamp();
    float oldest = GetOldestTimeStamp();
    // Below 20 valid frames the bodies are left untouched, and a diagnostic naming the machine is
    // printed instead.
    if (CountValidFrames() < 20)
    {
      EdsConsole.Print(StringDecryptor.GetString(-2055337082) + _machineId);
    }
    else
    {
      // A clock outside the buffered range jumps to one second after the oldest frame. Example:
      // oldest 5, newest 7 and clock 8 give a clock of 6. If the buffer spans under a second, the
      // new time lies past the newest frame and the bodies hold at that frame.
      if (_clientTime > newest)
        _clientTime = oldest + 1f;
      if (_clientTime < oldest)
        _clientTime = oldest + 1f;
      // index advances only for bodies with a rigidbody, so the body states in each frame are
      // matched to those bodies in list order.
      int index = 0;
      foreach (PhysicsBody physicsBody in _bodies)
      {
        if (physicsBody.body != null)
        {
          Vector3 position = InterpolatePosition(index, _clientTime);
          Quaternion rotation = InterpolateRotation(index, _clientTime);
          // Non-kinematic bodies are moved through MovePosition and MoveRotation; kinematic ones
          // have their position and rotation set directly.
          if (!physicsBody.body.isKinematic)
          {
            physicsBody.body.MovePosition(position);
            physicsBody.body.MoveRotation(rotation);
          }
          else
          {
            physicsBody.body.position = position;
            physicsBody.body.rotation = rotation;
          }
          ++index;
        }
      }
      _weaponRaycast.targetPoint = InterpolateAimPoint(_clientTime);
    }
  }
}
