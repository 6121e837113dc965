/*
 * Sells premium time through six fixed item slots and tracks the premium cooldown. After framework
 * initialization it requests the item list and the remaining premium time. Loaded items fill
 * premiumItems and the three prices, and a non-zero time starts the countdown that Tick runs down.
 * A purchase runs BeginPurchase, which waits for the next wallet change to choose a dialog, then
 * ConfirmPurchase, which sends the request and on success updates the wallet, the cooldown and the
 * listeners.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using Svelto.IoC;
using Svelto.Context;
using Svelto.ServiceLayer;

internal sealed class PremiumPurchaseController : Framework.Tick.ITickable, IWaitForFrameworkInitialization
{
    /// <summary>
    /// Holds six slots, indexed by each answer item's index field, and is filled only after the
    /// items answer arrives.
    /// </summary>
    public PremiumItem[] premiumItems;

    private uint _selectedItemIndex;
    private TimeSpan _currentCooldown;
    private bool _cooldownStarted;
    /// <summary>
    /// Starts true, so IsReady stays false until the items load or a request fails.
    /// </summary>
    private bool _isLoading = true;
    private GameObject _loadingIcon;

    public BuyPremiumView buyPremiumView;

    /// <summary>
    /// Shared no-op delegates used as the initial event values, so each event can be raised without
    /// a null check.
    /// </summary>
    private static readonly Action<TimeSpan> _doNothingTimeSpan = delegate { };
    private static readonly Action _doNothing = delegate { };
    private static readonly Action<PremiumItem[]> _doNothingItems = delegate { };

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddTimeListener(Action<TimeSpan> callback)
    {
        _onCooldownTimeChanged += callback;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveTimeListener(Action<TimeSpan> callback)
    {
        _onCooldownTimeChanged -= callback;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddCountdownListener(Action callback)
    {
        _onCooldownFinished += callback;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveCountdownListener(Action callback)
    {
        _onCooldownFinished -= callback;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddItemsListener(Action<PremiumItem[]> callback)
    {
        _onItemsChanged += callback;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveItemsListener(Action<PremiumItem[]> callback)
    {
        _onItemsChanged -= callback;
    }

    private Action<TimeSpan> _onCooldownTimeChanged = _doNothingTimeSpan;
    private Action _onCooldownFinished = _doNothing;
    private Action<PremiumItem[]> _onItemsChanged = _doNothingItems;

    [Inject]
    internal IServiceRequestFactory RequestFactory { private get; set; }
    [Inject]
    internal Svelto.Context.GameObjectFactory GameObjectFactory { private get; set; }
    [Inject]
    internal Mothership.IWallet Wallet { private get; set; }

    public int GetPriceA()
    {
        return _priceA;
    }

    private void SetPriceA(int priceA)
    {
        _priceA = priceA;
    }

    public int GetPriceB()
    {
        return _priceB;
    }

    private void SetPriceB(int priceB)
    {
        _priceB = priceB;
    }

    public int GetPriceC()
    {
        return _priceC;
    }

    private void SetPriceC(int priceC)
    {
        _priceC = priceC;
    }

    int _priceA;
    int _priceB;
    int _priceC;

    public TimeSpan GetRemainingTime()
    {
        return _currentCooldown;
    }

    public bool IsReady()
    {
        return !_isLoading;
    }

    public bool IsCountingDown()
    {
        return _cooldownStarted;
    }

    public void Tick(float deltaTime)
    {
        if (_cooldownStarted)
        {
            TimeSpan deltaTimeSpan = TimeSpan.FromSeconds(deltaTime);
            _currentCooldown -= deltaTimeSpan;

            // The check is strictly below zero. With 2 s left and 0.5 s ticks, the fourth tick
            // leaves exactly zero and the fifth, at -0.5 s, ends the countdown and raises
            // finished. Time listeners aren't notified per tick.
            if (_currentCooldown < TimeSpan.Zero)
            {
                _cooldownStarted = false;
                _onCooldownFinished();
            }
        }
    }

    public void OnFrameworkInitialized()
    {
        LoadItems();
        RequestPremiumTime();
    }

    public void RequestPremiumTime()
    {
        IPremiumTimeRequest aServiceRequest = RequestFactory.Create<IPremiumTimeRequest>();
        aServiceRequest.SetAnswer(new ServiceAnswer<TimeSpan>((aRemainingCooldownTime) =>
        {
            // A zero answer leaves the countdown state unchanged; only a non-zero time starts the
            // countdown and notifies time listeners.
            if (aRemainingCooldownTime != TimeSpan.Zero)
            {
                _cooldownStarted = true;
                _currentCooldown = aRemainingCooldownTime;
                AnalyticsLogger.OnPremiumTimeActive();
                _onCooldownTimeChanged(_currentCooldown);
            }
        }, ServiceErrorHandler));
        aServiceRequest.Execute();
    }

    private void LoadItems()
    {
        // The array is replaced at once, so until the answer arrives its slots hold default
        // values.
        premiumItems = new PremiumItem[6];

        IItemsRequest aServiceRequest = RequestFactory.Create<IItemsRequest, int>(6);
        aServiceRequest.SetAnswer(new ServiceAnswer<ItemsAnswer>(HandleItemsLoaded, ServiceErrorHandler));
        aServiceRequest.Execute();
    }

    /// <summary>
    /// The wallet listener, not this call, decides which dialog appears, so nothing is shown until
    /// the balance next changes.
    /// </summary>
    public void BeginPurchase(uint itemIndex)
    {
        _selectedItemIndex = itemIndex;
        Wallet.AddWalletChangedListener(HandleWalletChanged);
    }

    private void HandleWalletChanged(uint oldBalance, uint newBalance)
    {
        // Removed first so the handler runs once per BeginPurchase; it is removed even when no
        // view is set.
        Wallet.RemoveWalletChangedListener(HandleWalletChanged);
        if (buyPremiumView != null)
        {
            // For example, a balance of 500 against a price of 450 shows the confirmation with
            // that item's amount and price, while a balance of 400 shows the not-enough-money
            // dialog.
            if (newBalance >= premiumItems[_selectedItemIndex].price)
            {
                buyPremiumView.ShowConfirmationDialog(premiumItems[_selectedItemIndex].amount, premiumItems[_selectedItemIndex].price);
            }
            else
            {
                buyPremiumView.ShowNotEnoughMoneyDialog();
            }
        }
    }

    public void ConfirmPurchase()
    {
        _isLoading = true;
        ShowLoading();
        IPurchaseRequest aServiceRequest = RequestFactory.Create<IPurchaseRequest, uint>(_selectedItemIndex);
        aServiceRequest.SetAnswer(new ServiceAnswer<PurchaseAnswer>(delegate (PurchaseAnswer purchaseAnswer)
        {
            _isLoading = false;
            HideLoading();
            _cooldownStarted = true;
            // The answer's balance must hold at least two entries, which are passed in order to
            // the Balance constructor.
            Wallet.SetBalance(new Balance(purchaseAnswer.balance[0], purchaseAnswer.balance[1]));
            _currentCooldown = purchaseAnswer.remainingTime;
            _onCooldownTimeChanged(_currentCooldown);

            AnalyticsLogger.OnPurchase(_selectedItemIndex, premiumItems[_selectedItemIndex].price);
        }, ServiceErrorHandler));
        aServiceRequest.Execute();
    }

    /// <summary>
    /// Shared by the time, items and purchase requests. Clearing _isLoading here makes IsReady true
    /// after any failed request.
    /// </summary>
    private void ServiceErrorHandler(ServiceBehaviour serviceError)
    {
        ErrorWindow.ShowStandardErrorWindow(serviceError);

        HideLoading();

        _isLoading = false;
    }

    public void ShowLoading()
    {
        _loadingIcon = GameObjectFactory.Build(Prefabs.ServiceLoadingIcon);
        _loadingIcon.SetActive(true);
    }

    public void HideLoading()
    {
        // Unity's overloaded null check also treats an already destroyed icon as null, so a second
        // call doesn't destroy it again.
        if (_loadingIcon != null)
            UnityEngine.Object.Destroy(_loadingIcon);
    }

    private void HandleItemsLoaded(ItemsAnswer answer)
    {
        // Reads the first six answer entries. Each entry's index must lie in 0..5 and picks the
        // slot it fills, so the answer's order doesn't matter.
        for (int i = 0; i < 6; i++)
        {
            PremiumItem item = new PremiumItem();
            item.amount = answer.items[i].amount;
            item.price = answer.items[i].price;
            item.bonus = answer.items[i].bonus;

            premiumItems[answer.items[i].index] = item;
        }
        SetPriceA(answer.priceA);
        SetPriceB(answer.priceB);
        SetPriceC(answer.priceC);
        // Loading ends only after items and prices are stored, so item listeners and IsReady see
        // complete data.
        _isLoading = false;
        _onItemsChanged(premiumItems);
    }
}
