using Svelto.IoC;
using Svelto.ServiceLayer;

/// <summary>
/// Shows a failed service request's error through the Info screen.
/// </summary>
internal sealed class ErrorWindow
{
    static ErrorWindow _instance;

    [Inject] internal InfoDialogueScreen InfoScreen { private get; set; }

    void OnDependenciesInjected()
    {
        _instance = this;
    }

    /// <summary>Shows the title and body of the failed service, with the dialogue's own button.</summary>
    public static void ShowStandardErrorWindow(ServiceBehaviour behaviour)
    {
        ServiceCode code = behaviour.serviceCode;
        _instance.InfoScreen.ShowError(new GenericErrorData(StringTable.Instance.GetTitle(code), StringTable.Instance.GetBody(code), null, null));
    }
}
