using Framework.ES;
using Framework.View;
using Svelto.IoC;

/// <summary>
/// Info popup screen; it opens only after ShowError has supplied data.
/// </summary>
sealed class InfoDialogueScreen : ScreenBase, IComponent
{
	GenericInfoDialogue dialogue;

	GenericErrorData errorData;

	GuiScreenState screenState;

	public ScreenResult __n15ccad6d28c7a8d853b89a11()
	{
		if(errorData != null)
		{
			dialogue.Open(errorData);
			return ScreenResult.InfoPopupOpenedSuccessfully;
		}
		return ScreenResult.NoInfoPopupData;
	}

	public bool Close()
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

	public bool __n13f2b589dbde17a41b0a81f6()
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
		// Asks the screen state to show the Info screen, which then opens the dialog with the
		// stored data.
		ScreenState.ini(GuiScreens.Info, GuiInputType.Show);
	}
}
