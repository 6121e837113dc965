using Svelto.IoC;
using UnityEngine;

/// <summary>
/// The garage's purchase dialogs: makes its GaragePurchaseController, and opens and closes the slot's
/// confirmation and not-enough-money dialogs.
/// </summary>
internal sealed class GarageView : MonoBehaviour
{
    GaragePurchaseController _controller;

    [Inject] internal IContainer Container { private get; set; }

    /// <summary>The controller its buttons call.</summary>
    public GaragePurchaseController controller { get { return _controller; } }

    public bool isConfirmationOpen { get; private set; }

    /// <summary>The slot price the confirmation dialog shows.</summary>
    public uint price { get; private set; }

    public bool isNotEnoughMoneyOpen { get; private set; }

    void OnDependenciesInjected()
    {
        new GaragePurchaseController(this, Container);
    }

    /// <summary>Takes its controller.</summary>
    public void SetController(GaragePurchaseController controller)
    {
        _controller = controller;
    }

    public void ShowConfirmationDialog(uint slotPrice)
    {
        price = slotPrice;
        isConfirmationOpen = true;
    }

    public void CloseConfirmationDialog()
    {
        isConfirmationOpen = false;
    }

    public void ShowNotEnoughMoneyDialog()
    {
        isNotEnoughMoneyOpen = true;
    }

    public void CloseNotEnoughMoneyDialog()
    {
        isNotEnoughMoneyOpen = false;
    }
}
