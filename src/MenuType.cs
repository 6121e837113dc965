/// <summary>
/// The kind of pause menu shown.
/// </summary>
internal enum MenuType
{
    SinglePlayer
}
