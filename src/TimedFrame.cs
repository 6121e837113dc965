/// <summary>
/// A recorded frame, stamped with its time in seconds; a negative stamp marks an empty slot.
/// </summary>
internal abstract class TimedFrame
{
    public float timeStamp;
}
