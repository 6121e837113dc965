/// <summary>
/// A screen that GuiScreenState opens and closes.
/// </summary>
internal interface IGuiScreen
{
    GuiScreens GetScreen();
    TopBarStyle GetTopBarStyle();
    ShortCutMode GetShortCutMode();
    bool IsModal();
    ScreenResult Show();
    bool OnExit();
    bool IsOpen();
}
