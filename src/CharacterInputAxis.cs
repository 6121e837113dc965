/// <summary>
/// The movement axes of the character input.
/// </summary>
internal enum CharacterInputAxis
{
    VERTICAL,
    HORIZONTAL
}
