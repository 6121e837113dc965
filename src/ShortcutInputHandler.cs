/*
 * Each tick, turns menu button presses into GuiScreenState screen changes, depending on the
 * current shortcut mode. NoShortcuts ignores input. AnyKeyClear closes to None on any key. Every
 * other mode checks the named menu buttons.
 */
using Framework.Tick;
using UnityEngine;

sealed class ShortcutInputHandler : ITickable
{
	GuiScreenState guiService;

	public ShortcutInputHandler(GuiScreenState guiService)
	{
		this.guiService = guiService;
	}

	public void Tick(float dt)
	{
		if(guiService.GetShortCutMode() == ShortCutMode.NoShortcuts)
		{
			return;
		}
		// In this mode any key closes the screens, and the named shortcuts are never checked.
		if(guiService.GetShortCutMode() == ShortCutMode.AnyKeyClear)
		{
			if(Input.anyKeyDown)
			{
				guiService.ChangeScreen(GuiScreens.None);
			}
			return;
		}
		// Only the first pressed button in this order acts per tick. Both warp buttons open the
		// planet dialogue.
		if(Input.GetButtonDown("MenuWarp") || Input.GetButtonDown("MenuWarpAlternative"))
		{
			guiService.ChangeScreen(GuiScreens.EnterPlanetDialogue);
		}
		else if(Input.GetButtonDown("MenuCubes"))
		{
			guiService.ChangeScreen(GuiScreens.CubeSelector);
		}
		else if(Input.GetButtonDown("MenuHangar"))
		{
			guiService.ChangeScreen(GuiScreens.CubeDepot);
		}
		else if(Input.GetButtonDown("MenuResearch"))
		{
			guiService.ChangeScreen(GuiScreens.TechTree);
		}
		else if(Input.GetButtonDown("MenuCash"))
		{
			guiService.ChangeScreen(GuiScreens.GalaxyCash);
		}
		else if(Input.GetButtonDown("MenuGarage"))
		{
			guiService.ChangeScreen(GuiScreens.Garage);
		}
		else if(Input.GetButtonDown("MenuPremium"))
		{
			guiService.ChangeScreen(GuiScreens.BuyPremium);
		}
		else if(Input.GetButtonDown("MenuSocial"))
		{
			guiService.ChangeScreen(GuiScreens.Social);
		}
		else if(Input.GetButtonDown("MenuPause"))
		{
			guiService.ChangeScreen(GuiScreens.PauseMenu);
		}
		else if(Input.GetButtonDown("MenuRobots"))
		{
			guiService.ChangeScreen(GuiScreens.RobotShop);
		}
	}
}
