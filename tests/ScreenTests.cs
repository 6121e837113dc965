/*
 * Tests the GUI screen state machine: screens opened from code or from menu buttons, shortcut
 * modes that block or clear screens, blur for modal screens, and listeners on the pause menu and
 * the garage. View finds a screen's widget among the player loop's objects. Inputs are pressed and
 * then take effect on the next game.Step.
 */
using System;
using System.IO;
using Framework.View;
using UnityEngine;
using Xunit;

public class ScreenTests
{
    /// <summary>
    /// Returns the first component of type T on any object in the player loop, or null if none has
    /// one.
    /// </summary>
    static T View<T>() where T : Component
    {
        foreach (GameObject go in PlayerLoop.objects)
        {
            T view = go.GetComponent<T>();
            if (view != null)
                return view;
        }
        return null;
    }

    [Fact]
    public void ShowErrorOpensTheInfoPopupWithItsDataAndItsButtonClosesItAndRunsItsAction()
    {
        TestGame game = new TestGame();
        InfoDialogueScreen info = game.Get<InfoDialogueScreen>();
        GuiScreenState state = game.Get<GuiScreenState>();
        // Without error data, Show opens nothing and reports why.
        Assert.Equal(ScreenResult.NoInfoPopupData, info.Show());

        int closed = 0;
        GenericErrorData data = new GenericErrorData("title", "body", "ok", () => closed++);
        info.ShowError(data);
        Assert.Equal(GuiScreens.Info, state.GetCurrentGUIScreen());
        Assert.Same(data, View<GenericInfoDialogue>().data);
        // The pause button is ignored while the info popup is open.
        Input.PressButton("MenuPause");
        game.Step();
        Assert.Equal(GuiScreens.Info, state.GetCurrentGUIScreen());

        View<GenericInfoDialogue>().OnButtonClicked();
        // The button closes the popup, clears the current screen and runs the data's action once.
        Assert.Equal(GuiScreens.None, state.GetCurrentGUIScreen());
        Assert.False(info.IsOpen());
        Assert.Equal(1, closed);
        Input.PressButton("MenuPause");
        game.Step();
        // With the popup closed, the same button opens the pause menu.
        Assert.Equal(GuiScreens.PauseMenu, state.GetCurrentGUIScreen());
    }

    [Fact]
    public void ObsoleteCubesCheckWithFlagClearIsHandledAtOnce()
    {
        TestGame game = new TestGame();
        ObsoleteCubesChecker checker = game.Get<ObsoleteCubesChecker>();
        // Clearing the shared flag first makes Check handle the state at once.
        ObsoleteCubesChecker.SetHandled(false);
        checker.Check();
        Assert.True(checker.IsHandled());
    }

    [Fact]
    public void PauseMenuShowsLocksInputAndCancelCloses()
    {
        TestGame game = new TestGame();
        GuiScreenState state = game.Get<GuiScreenState>();
        int closed = 0;
        game.Get<PauseMenuController>().AddClosedListener(() => closed++);
        PauseMenuWidget widget = View<PauseMenuWidget>();

        state.ShowScreen(GuiScreens.PauseMenu, GuiInputType.Show);
        Assert.True(widget.IsActive());
        Assert.Equal(MenuType.SinglePlayer, widget.menuType);
        Assert.Equal(0, closed);
        // Input while the pause menu is open does not count as player activity.
        Input.SetAxis("Vertical", 1f);
        float lastActive = AnalyticsLogger.lastPlayerActiveTime;
        game.Step();
        Assert.Equal(lastActive, AnalyticsLogger.lastPlayerActiveTime);

        widget.OnButtonClicked(ButtonType.Cancel);
        Assert.False(widget.IsActive());
        Assert.Equal(GuiScreens.None, state.GetCurrentGUIScreen());
        Assert.Equal(1, closed);
        game.Step();
        // Once the menu is closed, the next step records the player as active at the current time.
        Assert.Equal(Time.time, AnalyticsLogger.lastPlayerActiveTime);
    }

    [Fact]
    public void TeleportSwitchesWorldClosesMenuAndBlocksShortcuts()
    {
        TestGame game = new TestGame();
        GuiScreenState state = game.Get<GuiScreenState>();
        bool switched = false;
        game.Get<PlayerSetupService>().OnWorldJustSwitched += fadeIn => switched = true;
        state.ShowScreen(GuiScreens.PauseMenu, GuiInputType.Show);

        View<PauseMenuWidget>().OnButtonClicked(ButtonType.Teleport);
        Assert.Equal(GuiScreens.None, state.GetCurrentGUIScreen());
        Assert.Equal(ShortCutMode.NoKeyboardInputAllowed, state.GetShortCutMode());
        // Over thirty steps the garage button still opens nothing, since shortcuts are blocked.
        Input.PressButton("MenuGarage");
        game.Step(30);
        Assert.Equal(GuiScreens.None, state.GetCurrentGUIScreen());
        Assert.True(switched);
    }

    [Fact]
    public void MenuButtonsToggleTheirScreens()
    {
        TestGame game = new TestGame();
        GuiScreenState state = game.Get<GuiScreenState>();
        Input.PressButton("MenuGarage");
        game.Step();
        Assert.Equal(GuiScreens.Garage, state.GetCurrentGUIScreen());
        // Pausing from the garage replaces the garage, which then reports itself closed.
        Input.PressButton("MenuPause");
        game.Step();
        Assert.Equal(GuiScreens.PauseMenu, state.GetCurrentGUIScreen());
        Assert.False(game.Get<GarageScreenController>().IsOpen());
        Input.PressButton("MenuPause");
        game.Step();
        Assert.Equal(GuiScreens.None, state.GetCurrentGUIScreen());
    }

    [Fact]
    public void AnyKeyClearClosesAndNoShortcutsIgnoresButtons()
    {
        TestGame game = new TestGame();
        GuiScreenState state = game.Get<GuiScreenState>();
        state.ShowScreen(GuiScreens.Garage, GuiInputType.Show);
        state.SetShortCutMode(ShortCutMode.NoShortcuts);
        // With NoShortcuts set, the pause button leaves the garage open.
        Input.PressButton("MenuPause");
        game.Step();
        Assert.Equal(GuiScreens.Garage, state.GetCurrentGUIScreen());

        state.SetShortCutMode(ShortCutMode.AnyKeyClear);
        // With AnyKeyClear set, any button, even Fire1, closes the open screen.
        Input.PressButton("Fire1");
        game.Step();
        Assert.Equal(GuiScreens.None, state.GetCurrentGUIScreen());
    }

    [Fact]
    public void PauseButtonTickStopsAtHiddenNameWithNoScreenOpenAndLaterTickablesStillRun()
    {
        TestGame game = new TestGame();
        GuiScreenState state = game.Get<GuiScreenState>();
        // Starts a 60 s level countdown to show that later tickables keep running.
        game.Get<LevelStartNotifier>().StartLevel(60f);
        CountdownTimer timer = game.Get<CountdownTimer>();
        StringWriter log = new StringWriter();
        TextWriter error = Console.Error;
        // Standard error is redirected so that errors logged during the steps can be counted.
        Console.SetError(log);
        try
        {
            state.ShowScreen(GuiScreens.Garage, GuiInputType.Show);
            game.Step();
            // With the garage open, nothing is logged.
            Assert.Equal("", log.ToString());
            state.ShowScreen(GuiScreens.None, GuiInputType.Show);
            game.Step(2);
        }
        finally
        {
            Console.SetError(error);
        }

        // Each frame with no screen open, the pause button's name is a hidden string.
        Assert.Equal(2, log.ToString().Split("StringDecryptor.GetString").Length - 1);
        Assert.Equal(GuiScreens.None, state.GetCurrentGUIScreen());
        // The countdown lost all three steps, 60 − 3 × FrameTime, despite the errors logged in two
        // of them.
        Assert.Equal(60f - 3 * TestGame.FrameTime, timer.GetRemaining(), 4);
    }

    [Fact]
    public void GarageScreenShowsAndHidesTheGarageWithListeners()
    {
        TestGame game = new TestGame();
        GuiScreenState state = game.Get<GuiScreenState>();
        GarageScreenController garage = game.Get<GarageScreenController>();
        int shown = 0, hidden = 0;
        garage.AddShownListener(() => shown++);
        garage.AddHiddenListener(() => hidden++);

        state.ShowScreen(GuiScreens.Garage, GuiInputType.Show);
        Assert.True(game.Get<GarageService>().IsVisible());
        Assert.Equal(1, shown);
        state.ShowScreen(GuiScreens.None, GuiInputType.Show);
        Assert.False(garage.IsOpen());
        Assert.Equal(1, hidden);
        // OnExit after the garage is hidden returns false and does not fire the hidden listener
        // again.
        Assert.False(garage.OnExit());
        Assert.Equal(1, hidden);
    }

    [Fact]
    public void BlurIsOnOnlyWhileAModalScreenIsOpen()
    {
        TestGame game = new TestGame();
        GuiScreenState state = game.Get<GuiScreenState>();
        InterfaceBlurEffect blur = game.Get<BlurEffectToggle>().blurEffect;

        state.ShowScreen(GuiScreens.PauseMenu, GuiInputType.Show);
        Assert.True(blur.effectsEnabled);
        state.ShowScreen(GuiScreens.Garage, GuiInputType.Show);
        // The pause menu turns blur on; switching to the garage turns it off.
        Assert.False(blur.effectsEnabled);
    }
}
