/// <summary>
/// The pause menu's buttons.
/// </summary>
internal enum ButtonType
{
    Teleport,
    Cancel
}
