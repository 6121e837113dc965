/// <summary>
/// A player's movement input: the axes and the up, down and light buttons.
/// </summary>
internal sealed class MovementInput
{
    public float horizontalAxis;
    public float forwardAxis;
    public bool moveUpwards;
    public bool moveDown;
    public bool toggleLight;

    public MovementInput(float horizontalAxis, float forwardAxis, bool moveUpwards, bool moveDown, bool toggleLight)
    {
        this.horizontalAxis = horizontalAxis;
        this.forwardAxis = forwardAxis;
        this.moveUpwards = moveUpwards;
        this.moveDown = moveDown;
        this.toggleLight = toggleLight;
    }
}
