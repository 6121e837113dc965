/// <summary>
/// The base of the game's commands; each sets its own parameter and returns itself.
/// </summary>
internal abstract class Command
{
}
