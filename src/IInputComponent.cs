/// <summary>
/// Takes the character input that the input engine reads each frame.
/// </summary>
internal interface IInputComponent
{
    void HandleCharacterInput(InputCharacterData data);
}
