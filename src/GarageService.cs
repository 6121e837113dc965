/// <summary>
/// The garage's state: shown or hidden.
/// </summary>
internal sealed class GarageService
{
    bool _visible;

    /// <summary>Shows the garage.</summary>
    public ScreenResult iwg()
    {
        _visible = true;
        return ScreenResult.Success;
    }

    /// <summary>Hides the garage; true if it was shown.</summary>
    public bool iwh()
    {
        bool wasVisible = _visible;
        _visible = false;
        return wasVisible;
    }

    /// <summary>Whether the garage is shown.</summary>
    public bool iwu()
    {
        return _visible;
    }
}
