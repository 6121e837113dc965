/*
 * Handles buying an extra garage slot, working between a GarageView and the injected
 * GarageService, wallet and request factory. The constructor registers this controller with the
 * view and then has the container fill the [Inject] properties. A purchase starts with
 * RequestPurchase, which waits for the next wallet change and then shows either the confirmation
 * dialog or the not-enough-money dialog. ConfirmPurchase then locks the slots and sends a
 * GaragePurchaseRequest; its answer either adds the new slot or shows an error. SetRequiredAmount
 * must be called first, because the balance check, the dialog and analytics all read that stored
 * price.
 */
using Services.Web.Member;
using Svelto.IoC;

sealed class GaragePurchaseController
{
	GarageView view;

	GarageService garageService;

	Svelto.ServiceLayer.IServiceRequestFactory requestFactory;

	Mothership.IWallet wallet;

	uint requiredAmount;

	[Inject]
	internal GarageService State
	{
		private get
		{
			return garageService;
		}
		set
		{
			garageService = value;
		}
	}

	[Inject]
	internal Svelto.ServiceLayer.IServiceRequestFactory ServiceFactory
	{
		private get
		{
			return requestFactory;
		}
		set
		{
			requestFactory = value;
		}
	}

	[Inject]
	internal Mothership.IWallet Wallet
	{
		private get
		{
			return wallet;
		}
		set
		{
			wallet = value;
		}
	}

	public GaragePurchaseController(GarageView view, IContainer container)
	{
		this.view = view;
		this.view.SetController(this);
		container.Inject<GaragePurchaseController>(this);
	}

	uint GetRequiredAmount()
	{
		return requiredAmount;
	}

	public void SetRequiredAmount(uint newSlotPrice)
	{
		requiredAmount = newSlotPrice;
	}

	public void RequestPurchase()
	{
		// Nothing is shown at once. A one-shot listener waits for the next balance change. It is
		// not added when a slot can't be bought or a purchase is already running.
		if(State.CanBuySlot() && !State.IsPurchasing())
		{
			Wallet.AddWalletChangedListener(OnWalletChanged);
		}
	}

	void OnWalletChanged(uint oldBalance, uint newBalance)
	{
		// The listener is removed first so it runs once per request. With a price of 500, a new
		// balance of 500 shows the confirmation dialog and 499 shows the not-enough-money dialog.
		Wallet.RemoveWalletChangedListener(OnWalletChanged);
		if(newBalance >= GetRequiredAmount())
		{
			view.ShowConfirmationDialog(GetRequiredAmount());
		}
		else
		{
			view.ShowNotEnoughMoneyDialog();
		}
	}

	public void ConfirmPurchase()
	{
		if(!State.IsPurchasing())
		{
			// The purchasing flag is set before the request goes out, so a repeated confirm does
			// nothing until the answer clears the flag.
			State.SetPurchasing(true);
			view.CloseConfirmationDialog();
			State.LockSlots();
			GaragePurchaseRequest addGarageSlotRequest = ServiceFactory.Create<GaragePurchaseRequest>();
			addGarageSlotRequest.SetAnswer(new Svelto.ServiceLayer.ServiceAnswer<GarageAnswer>(OnPurchaseSucceeded, OnPurchaseFailed));
			addGarageSlotRequest.Execute();
		}
	}

	public void CancelConfirmation()
	{
		view.CloseConfirmationDialog();
	}

	public void DismissNotEnoughMoney()
	{
		view.CloseNotEnoughMoneyDialog();
	}

	void OnPurchaseSucceeded(GarageAnswer answer)
	{
		State.SetPurchasing(false);
		State.UnlockSlots();
		// The answer's first two balance values become the new balance.
		Wallet.SetBalance(new Balance(answer.balance[0], answer.balance[1]));
		GarageSlotDependency dependency = new GarageSlotDependency(answer.slotIndex);
		dependency.name = answer.slotName;
		dependency.sunkCubes = new System.Collections.Generic.Dictionary<uint, uint>();
		dependency.robotTier = 0u;
		dependency.numberCubes = 0u;
		dependency.canBeRewarded = true;
		State.AddSlot(dependency);
		AnalyticsLogger.OnGarageSlotPurchase(GetRequiredAmount());
	}

	void OnPurchaseFailed(Svelto.ServiceLayer.ServiceBehaviour behaviour)
	{
		ErrorWindow.ShowStandardErrorWindow(behaviour);
		State.SetPurchasing(false);
	}
}
