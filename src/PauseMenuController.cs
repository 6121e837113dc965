/*
 * Runs the in-game pause menu as a modal screen. Show opens the widget in single-player mode and
 * locks game input; OnExit hides it, unlocks input and raises the closed event. Clicks from the
 * widget arrive through Clicked, which either teleports or switches the GUI to no screen.
 */
using System;
using System.Runtime.CompilerServices;
using Svelto.IoC;

internal sealed class PauseMenuController : ScreenBase, Framework.ES.IComponent, IPauseMenuController, IGuiScreen
{
    private PauseMenuWidget _pauseMenu;
    /// <summary>
    /// Fires when the menu is closed.
    /// </summary>
    private Action _onClosed = delegate { };
    private IInputService _inputService;
    private CommandFactory _screenService;
    private GuiScreenState _guiService;

    /// <summary>
    /// Synchronized locks on this instance, so listener changes made from different threads don't
    /// interleave.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddClosedListener(Action callback)
    {
        _onClosed += callback;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveClosedListener(Action callback)
    {
        _onClosed -= callback;
    }

    [Inject]
    public IInputService InputService
    {
        private get
        {
            return _inputService;
        }
        set
        {
            _inputService = value;
        }
    }

    [Inject]
    public CommandFactory ScreenService
    {
        private get
        {
            return _screenService;
        }
        set
        {
            _screenService = value;
        }
    }

    [Inject]
    public GuiScreenState GuiService
    {
        private get
        {
            return _guiService;
        }
        set
        {
            _guiService = value;
        }
    }

    public GuiScreens GetScreen()
    {
        return GuiScreens.PauseMenu;
    }

    public TopBarStyle GetTopBarStyle()
    {
        return TopBarStyle.OffScreen;
    }

    public ShortCutMode GetShortCutMode()
    {
        return ShortCutMode.OnlyEsc;
    }

    public bool IsModal()
    {
        return true;
    }

    /// <summary>
    /// Write-only. It must be assigned before Show, OnExit or IsOpen, since all three use the
    /// widget.
    /// </summary>
    public PauseMenuWidget pauseMenu
    {
        set
        {
            _pauseMenu = value;
        }
    }

    public ScreenResult Show()
    {
        _pauseMenu.Show(MenuType.SinglePlayer);
        // Input is locked here and unlocked only in OnExit, so the two calls must stay paired.
        InputService.LockInput(true);
        return ScreenResult.Shown;
    }

    public bool OnExit()
    {
        _pauseMenu.Hide();
        InputService.LockInput(false);
        _onClosed();
        return true;
    }

    public bool IsOpen()
    {
        return _pauseMenu.IsActive();
    }

    /// <summary>
    /// Plays the button sound, runs a teleport command built by the factory, switches the GUI to no
    /// screen, and then blocks keyboard shortcuts. OnCancel differs in that it leaves the shortcut
    /// mode alone.
    /// </summary>
    private void OnTeleport()
    {
        Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonSelect));
        TeleportCommand command = ScreenService.Build<TeleportCommand>();
        command.Execute();
        GuiService.ShowScreen(GuiScreens.None, GuiInputType.Toggle);
        GuiService.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);
    }

    private void OnCancel()
    {
        Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonSelect));
        GuiService.ShowScreen(GuiScreens.None, GuiInputType.Toggle);
    }

    /// <summary>
    /// Button types other than Teleport and Cancel are ignored.
    /// </summary>
    public void Clicked(ButtonType buttonType)
    {
        if (buttonType == ButtonType.Teleport)
        {
            OnTeleport();
        }
        else if (buttonType == ButtonType.Cancel)
        {
            OnCancel();
        }
    }
}
