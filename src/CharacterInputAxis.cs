/// <summary>
/// The axes of the character input: movement and fire.
/// </summary>
internal enum CharacterInputAxis
{
    VERTICAL,
    HORIZONTAL,
    FIRE
}
