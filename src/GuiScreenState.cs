using System;
using System.Collections.Generic;
using Framework.ES;
using Svelto.IoC;
using UnityEngine;

/// <summary>
/// Knows the screens the context registers, which one is open and the keyboard shortcut mode; opens a
/// screen after closing the open one, with the background blur on while a modal screen is open.
/// </summary>
internal sealed class GuiScreenState : IEngine
{
    readonly Dictionary<GuiScreens, IGuiScreen> _screens = new Dictionary<GuiScreens, IGuiScreen>();
    GuiScreens _current = GuiScreens.None;
    ShortCutMode _shortCutMode = ShortCutMode.AllShortcuts;

    [Inject] internal BlurEffectToggle Blur { private get; set; }

    public Type[] AcceptedComponents()
    {
        return new Type[] { typeof(IGuiScreen) };
    }

    public void Add(IComponent component)
    {
        IGuiScreen screen = (IGuiScreen)component;
        _screens[screen.GetScreen()] = screen;
    }

    public void Remove(IComponent component)
    {
        _screens.Remove(((IGuiScreen)component).GetScreen());
    }

    public GuiScreens GetCurrentGUIScreen()
    {
        return _current;
    }

    public ShortCutMode GetShortCutMode()
    {
        return _shortCutMode;
    }

    /// <summary>Overrides the open screen's shortcut mode until the next screen change.</summary>
    public void SetShortCutMode(ShortCutMode mode)
    {
        _shortCutMode = mode;
    }

    /// <summary>Opens screen after closing the open one; None, or Toggle on the open screen, only closes.</summary>
    public void ShowScreen(GuiScreens screen, GuiInputType inputType)
    {
        if (inputType == GuiInputType.Toggle && screen == _current)
            screen = GuiScreens.None;
        IGuiScreen next = null;
        if (screen != GuiScreens.None && !_screens.TryGetValue(screen, out next))
            return;
        CloseCurrent();
        if (next == null)
            return;
        next.Show();
        if (!next.IsOpen())
            return;
        _current = screen;
        _shortCutMode = next.GetShortCutMode();
        Blur.SetBlurEnabled(next.IsModal());
        Debug.Log("Screen opened: " + screen);
    }

    /// <summary>Toggles screen on a keyboard shortcut, unless keyboard input is not allowed.</summary>
    public void ChangeScreen(GuiScreens screen)
    {
        if (_shortCutMode != ShortCutMode.NoKeyboardInputAllowed)
            ShowScreen(screen, GuiInputType.Toggle);
    }

    void CloseCurrent()
    {
        if (_current == GuiScreens.None)
            return;
        IGuiScreen open = _screens[_current];
        _current = GuiScreens.None;
        _shortCutMode = ShortCutMode.AllShortcuts;
        Blur.SetBlurEnabled(false);
        open.OnExit();
    }
}
