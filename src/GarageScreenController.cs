/*
 * Adapts the garage service to the screen interface. Show and OnExit forward to the service, and
 * the listeners registered here are told only when the service reports that showing succeeded or
 * that hiding happened. Both listener lists start as empty delegates, so they can be invoked
 * without a null check even when nobody has subscribed.
 */
using System;
using System.Runtime.CompilerServices;
using Framework.ES;
using Svelto.IoC;

internal sealed class GarageScreenController : ScreenBase, IComponent, IGuiScreen
{

	private Action _onShown = delegate { };

	private Action _onHidden = delegate { };

	private GarageService _garageService;

	/// <summary>
	/// Synchronized locks on the instance, so concurrent add and remove calls on these lists don't
	/// lose updates.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddShownListener(Action listener)
	{
		this._onShown += listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveShownListener(Action listener)
	{
		this._onShown -= listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddHiddenListener(Action listener)
	{
		this._onHidden += listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveHiddenListener(Action listener)
	{
		this._onHidden -= listener;
	}

	[Inject]
	internal GarageService Garage
	{
		private get
		{
			return this._garageService;
		}
		set
		{
			this._garageService = value;
		}
	}

	public GuiScreens GetScreen()
	{
		return GuiScreens.Garage;
	}

	public TopBarStyle GetTopBarStyle()
	{
		return TopBarStyle.FullScreenInterface;
	}

	public ShortCutMode GetShortCutMode()
	{
		return ShortCutMode.OnlyGUINoSwitching;
	}

	public bool IsModal()
	{
		return false;
	}

	public ScreenResult Show()
	{
		ScreenResult result = this.Garage.Show();
		// Any result other than Success is returned unchanged, and listeners are not notified.
		if (result == ScreenResult.Success)
		{
			this._onShown();
		}
		return result;
	}

	public bool OnExit()
	{
		bool hidden = this.Garage.Hide();
		if (hidden)
		{
			this._onHidden();
		}
		return hidden;
	}

	public bool IsOpen()
	{
		return this.Garage.IsVisible();
	}

}
