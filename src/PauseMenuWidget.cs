using Svelto.IoC;
using UnityEngine;

/// <summary>
/// The pause menu's view: hands itself to the controller, shows and hides itself, reports its button clicks.
/// </summary>
internal sealed class PauseMenuWidget : MonoBehaviour
{
    /// <summary>The menu type it was last shown as.</summary>
    public MenuType menuType;

    [Inject] internal IPauseMenuController Controller { private get; set; }

    void OnDependenciesInjected()
    {
        Controller.pauseMenu = this;
    }

    public void Show(MenuType type)
    {
        menuType = type;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public bool IsActive()
    {
        return gameObject.activeSelf;
    }

    /// <summary>A button of the menu was clicked.</summary>
    public void OnButtonClicked(ButtonType buttonType)
    {
        Controller.Clicked(buttonType);
    }
}
