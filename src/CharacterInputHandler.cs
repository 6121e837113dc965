/*
 * Reports the player as active to analytics whenever a character input frame carries movement on
 * either axis.
 */
using Framework.ES;

internal sealed class CharacterInputHandler : ComponentBase, IComponent, IInputComponent
{
  public void HandleCharacterInput(InputCharacterData data)
  {
    if (data[CharacterInputAxis.VERTICAL] != 0f || data[CharacterInputAxis.HORIZONTAL] != 0f)
      AnalyticsLogger.LogPlayerActive();
  }
}
