using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A shot of another player: the shooter, its weapon's grid position, where on the target cube it landed,
/// its targets and its time.
/// </summary>
internal sealed class ShotData
{
    public int shooterId;
    public Byte3 gridPosition;
    /// <summary>Where the shot landed, from the first target cube's centre.</summary>
    public Vector3 origin;
    public List<TargetInfo> targets;
    readonly float _timeStamp;

    public ShotData(int shooterId, Byte3 gridPosition, Vector3 origin, List<TargetInfo> targets, float timeStamp)
    {
        this.shooterId = shooterId;
        this.gridPosition = gridPosition;
        this.origin = origin;
        this.targets = targets;
        _timeStamp = timeStamp;
    }

    public float GetTimeStamp()
    {
        return _timeStamp;
    }
}
