/// <summary>
/// Locks and unlocks the player's input.
/// </summary>
internal interface IInputService
{
    void LockInput(bool locked);
}
