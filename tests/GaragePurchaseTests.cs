/*
 * Drives the garage slot purchase through its view. The required amount is set to 100 and a
 * purchase is requested. Each request waits for the wallet's next balance, which opens either the
 * confirmation or the not-enough-money dialog, and cancelling or dismissing closes that dialog.
 */
using Mothership;
using UnityEngine;
using Xunit;

public class GaragePurchaseTests
{
    [Fact]
    public void SlotPurchaseOpensTheDialogThatTheNextBalanceCalls()
    {
        TestGame game = new TestGame();
        game.Get<GuiScreenState>().ShowScreen(GuiScreens.Garage, GuiInputType.Show);
        IWallet wallet = game.Get<IWallet>();
        GarageView view = null;
        // The ?? keeps the first GarageView found; the test expects showing the Garage screen
        // above to have created one.
        foreach (GameObject go in PlayerLoop.objects)
            view = view ?? go.GetComponent<GarageView>();
        GaragePurchaseController purchase = view.controller;
        purchase.SetRequiredAmount(100);

        purchase.RequestPurchase();
        Assert.False(view.isConfirmationOpen);
        // A balance of exactly the required 100 is enough to open the confirmation.
        wallet.SetBalance(new Balance(100, 0));
        Assert.True(view.isConfirmationOpen);
        Assert.Equal(100u, view.price);
        purchase.CancelConfirmation();
        Assert.False(view.isConfirmationOpen);

        purchase.RequestPurchase();
        // 99 falls one short, so the not-enough-money dialog opens instead.
        wallet.SetBalance(new Balance(99, 0));
        Assert.True(view.isNotEnoughMoneyOpen);
        purchase.DismissNotEnoughMoney();
        // After the dismissal even a balance of 500, which covers the price, opens neither dialog.
        wallet.SetBalance(new Balance(500, 0));
        Assert.False(view.isNotEnoughMoneyOpen);
        Assert.False(view.isConfirmationOpen);
    }
}
