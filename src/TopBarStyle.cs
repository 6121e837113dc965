/// <summary>
/// How the top bar shows while a screen is open.
/// </summary>
internal enum TopBarStyle
{
    OffScreen,
    FullScreenInterface
}
