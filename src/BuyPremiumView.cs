using Svelto.IoC;
using UnityEngine;

/// <summary>
/// The premium shop's purchase dialogs: hands itself to the PremiumPurchaseController, and opens the
/// confirmation and not-enough-money dialogs.
/// </summary>
internal sealed class BuyPremiumView : MonoBehaviour
{
    [Inject] internal PremiumPurchaseController Controller { private get; set; }

    public bool isConfirmationOpen { get; private set; }

    /// <summary>The premium time and price the confirmation dialog shows.</summary>
    public uint amount { get; private set; }
    public uint price { get; private set; }

    public bool isNotEnoughMoneyOpen { get; private set; }

    void OnDependenciesInjected()
    {
        Controller.buyPremiumView = this;
    }

    public void ShowConfirmationDialog(uint itemAmount, uint itemPrice)
    {
        amount = itemAmount;
        price = itemPrice;
        isConfirmationOpen = true;
    }

    public void ShowNotEnoughMoneyDialog()
    {
        isNotEnoughMoneyOpen = true;
    }
}
