/// <summary>
/// A player's pulse input: whether the pulse is fired.
/// </summary>
internal sealed class PulseInput
{
    public bool pulseAR;

    public PulseInput(bool pulseAR)
    {
        this.pulseAR = pulseAR;
    }
}
