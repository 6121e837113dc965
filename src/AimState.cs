/// <summary>
/// Where a machine aims in a snapshot frame.
/// </summary>
internal struct AimState
{
    public UnityEngine.Vector3 point;
}
