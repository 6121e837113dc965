using Framework.Tick;
using UnityEngine;

/// <summary>
/// Each frame, maps menu buttons to screens; only the first matching button acts.
/// </summary>
sealed class ShortcutInputHandler : ITickable
{
	GuiScreenState guiService;

	public ShortcutInputHandler(GuiScreenState guiService)
	{
		this.guiService = guiService;
	}

	public void Tick(float dt)
	{
		if(guiService.ing() == ShortCutMode.NoShortcuts)
		{
			return;
		}
		// In this mode any key closes the current screen and shortcuts are ignored.
		if(guiService.ing() == ShortCutMode.AnyKeyClear)
		{
			if(Input.anyKeyDown)
			{
				guiService.inj(GuiScreens.None);
			}
			return;
		}
		if(Input.GetButtonDown("MenuWarp") || Input.GetButtonDown("MenuWarpAlternative"))
		{
			guiService.inj(GuiScreens.EnterPlanetDialogue);
		}
		else if(Input.GetButtonDown("MenuCubes"))
		{
			guiService.inj(GuiScreens.CubeSelector);
		}
		else if(Input.GetButtonDown("MenuHangar"))
		{
			guiService.inj(GuiScreens.CubeDepot);
		}
		else if(Input.GetButtonDown("MenuResearch"))
		{
			guiService.inj(GuiScreens.TechTree);
		}
		else if(Input.GetButtonDown("MenuCash"))
		{
			guiService.inj(GuiScreens.GalaxyCash);
		}
		else if(Input.GetButtonDown("MenuGarage"))
		{
			guiService.inj(GuiScreens.Garage);
		}
		else if(Input.GetButtonDown("MenuPremium"))
		{
			guiService.inj(GuiScreens.BuyPremium);
		}
		else if(Input.GetButtonDown("MenuSocial"))
		{
			guiService.inj(GuiScreens.Social);
		}
		else if(Input.GetButtonDown("MenuPause"))
		{
			guiService.inj(GuiScreens.PauseMenu);
		}
		else if(Input.GetButtonDown("MenuRobots"))
		{
			guiService.inj(GuiScreens.RobotShop);
		}
	}
}
