/// <summary>
/// A recorded frame, stamped with its time in seconds.
/// </summary>
internal abstract class TimedFrame
{
    public float timeStamp;
}
