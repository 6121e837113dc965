/// <summary>
/// One snapshot of a machine: the pose of each of its bodies and its aim point.
/// </summary>
internal sealed class SnapshotFrame : TimedFrame
{
    public BodyState[] bodyStates;
    public AimState aimState;
}
