/// <summary>
/// One recorded frame of a player's input.
/// </summary>
internal sealed class InputFrame : TimedFrame
{
    public float horizontalAxis;
    public float forwardAxis;
    public bool moveUpwards;
    public bool moveDown;
    public bool toggleLight;
    public bool pulseAR;
}
