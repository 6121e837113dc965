/// <summary>
/// What the pause menu's view calls: it hands itself over and reports its button clicks.
/// </summary>
internal interface IPauseMenuController
{
    PauseMenuWidget pauseMenu { set; }
    void Clicked(ButtonType buttonType);
}
