using UnityEngine;

/// <summary>
/// The pose of one physics body in a snapshot frame.
/// </summary>
internal struct BodyState
{
    public Vector3 position;
    public Quaternion rotation;

    public BodyState(Vector3 position, Quaternion rotation)
    {
        this.position = position;
        this.rotation = rotation;
    }
}
