/*
 * Shows an obsolete-cubes notice when a static flag asks for it, and reports through IsHandled
 * whether the notice has been dealt with. The static flag is shared by all instances and set
 * through SetHandled. Check clears the flag before showing the dialogue, so the notice appears
 * once for each time the flag is set.
 */
using Svelto.IoC;

internal sealed class ObsoleteCubesChecker
{
    private InfoDialogueScreen _errorWindowService;

    [Inject]
    public InfoDialogueScreen ErrorWindowService
    {
        private get
        {
            return _errorWindowService;
        }
        set
        {
            _errorWindowService = value;
        }
    }

    private static bool _tutorialPromptForPartSwap;

    private static bool IsTutorialPromptForPartSwapNeeded()
    {
        return _tutorialPromptForPartSwap;
    }

    public static void SetHandled(bool aIsTutorialPromptForPartSwapNeeded)
    {
        _tutorialPromptForPartSwap = aIsTutorialPromptForPartSwapNeeded;
    }

    private bool _isModalForObsoleteCubeDialogueActive;

    public bool IsHandled()
    {
        return _isModalForObsoleteCubeDialogueActive;
    }

    /// <summary>
    /// With no notice pending, the instance counts as handled at once. Otherwise it becomes handled
    /// only when the delegate passed with the error data is invoked.
    /// </summary>
    public void Check()
    {
        if (IsTutorialPromptForPartSwapNeeded())
        {
            SetHandled(false);
            GenericErrorData data = new GenericErrorData
                (
                StringTable.Instance.GetTitle(ServiceCode.OBOSOLETE_CUBES),
                StringTable.Instance.GetBody(ServiceCode.OBOSOLETE_CUBES),
                StringDecryptor.GetString(-2055304740),
                delegate
                {
                    _isModalForObsoleteCubeDialogueActive = true;
                }
                );

            ErrorWindowService.ShowError(data);
        }
        else
        {
            _isModalForObsoleteCubeDialogueActive = true;
        }
    }
}
