/// <summary>
/// The base of the game's screen controllers.
/// </summary>
internal abstract class ScreenBase
{
}
