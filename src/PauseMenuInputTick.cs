using UnityEngine;

/// <summary>
/// Opens the pause menu when the pause button is pressed.
/// </summary>
internal sealed class PauseMenuInputTick : Framework.Tick.ITickable
{
    readonly GuiScreenState _guiScreenService;

    public PauseMenuInputTick(GuiScreenState guiScreenService)
    {
        _guiScreenService = guiScreenService;
    }

    public void Tick(float deltaTime)
    {
        // Pausing happens only while no GUI screen is open.
        if (_guiScreenService.GetCurrentGUIScreen() == GuiScreens.None 
            && Input.GetButtonDown(StringDecryptor.GetString(-2055301884)))
        {
            _guiScreenService.ChangeScreen(GuiScreens.PauseMenu);
        }
    }
}
