/*
 * A modal info screen that blocks keyboard input and shows the error data last handed to
 * ShowError. ShowError stores the data and asks GuiScreenState to show the Info screen. Show then
 * opens the dialogue, so SetDialogue must run before Show or OnExit.
 */
using Framework.ES;
using Framework.View;
using Svelto.IoC;

sealed class InfoDialogueScreen : ScreenBase, IComponent, IGuiScreen
{
	GenericInfoDialogue dialogue;

	GenericErrorData errorData;

	GuiScreenState screenState;

	public ScreenResult Show()
	{
		// With no stored data the dialogue stays shut.
		if(errorData != null)
		{
			dialogue.Open(errorData);
			return ScreenResult.InfoPopupOpenedSuccessfully;
		}
		return ScreenResult.NoInfoPopupData;
	}

	public bool OnExit()
	{
		dialogue.Close();
		return true;
	}

	public bool IsOpen()
	{
		return dialogue.isOpen;
	}

	public GuiScreens GetScreen()
	{
		return GuiScreens.Info;
	}

	public TopBarStyle GetTopBarStyle()
	{
		return TopBarStyle.OffScreen;
	}

	public ShortCutMode GetShortCutMode()
	{
		return ShortCutMode.NoKeyboardInputAllowed;
	}

	public bool IsModal()
	{
		return true;
	}

	[Inject]
	internal GuiScreenState ScreenState
	{
		private get
		{
			return screenState;
		}
		set
		{
			screenState = value;
		}
	}

	internal void SetDialogue(GenericInfoDialogue genericInfoDialogue)
	{
		dialogue = genericInfoDialogue;
	}

	public void ShowError(GenericErrorData data)
	{
		errorData = data;
		ScreenState.ShowScreen(GuiScreens.Info, GuiInputType.Show);
	}
}
