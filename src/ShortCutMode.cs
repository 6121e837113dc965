/// <summary>
/// Which keyboard shortcuts act; AllShortcuts while no screen is open.
/// </summary>
internal enum ShortCutMode
{
    AllShortcuts,
    OnlyEsc,
    OnlyGUINoSwitching,
    AnyKeyClear,
    NoShortcuts,
    NoKeyboardInputAllowed
}
