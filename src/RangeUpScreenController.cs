/*
 * Fetches the player's leaderboard score through a service request and, when the answer shows a
 * rank rise, fills the rank-up widget and asks the navigator to open this modal screen. LoadStats
 * starts the fetch, and either of its callbacks sets the loaded flag. Only the success path stores
 * the answer and notifies update listeners. ShowLastBattleScore reads the stored answer, so it is
 * meaningful only after LoadStats has completed.
 */
using System;
using System.Runtime.CompilerServices;
using Framework.ES;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class RangeUpScreenController : ScreenBase, IComponent, IGuiScreen
{
	public RangeUpWidget RangeUpView;

	/// <summary>
	/// LoadStats resets this flag, and both the success and the failure callbacks set it again, so
	/// IsLoaded reports that the request finished rather than that it succeeded.
	/// </summary>
	private bool _request_done;

	private LeaderboardScoreAnswer _response;

	private Action _onNewRangeStatusArrivedAction = delegate { };

	private GuiScreenState _navigator;

	private IServiceRequestFactory _serviceRequestFactory;

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddUpdateListener(Action listener)
	{
		this._onNewRangeStatusArrivedAction += listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveUpdateListener(Action listener)
	{
		this._onNewRangeStatusArrivedAction -= listener;
	}

	[Inject]
	public GuiScreenState Navigator
	{
		private get
		{
			return this._navigator;
		}
		set
		{
			this._navigator = value;
		}
	}

	[Inject]
	public IServiceRequestFactory RequestFactory
	{
		private get
		{
			return this._serviceRequestFactory;
		}
		set
		{
			this._serviceRequestFactory = value;
		}
	}

	public GuiScreens GetScreen()
	{
		return GuiScreens.LastBattleScore;
	}

	public TopBarStyle GetTopBarStyle()
	{
		return TopBarStyle.OffScreen;
	}

	public ShortCutMode GetShortCutMode()
	{
		return ShortCutMode.AnyKeyClear;
	}

	public bool IsModal()
	{
		return true;
	}

	public bool IsLoaded()
	{
		return this._request_done;
	}

	public void LoadStats()
	{
		this._request_done = false;
		IScoreRequest getRangeNextRequest = this.RequestFactory.Create<IScoreRequest>();
		// The success callback stores the answer before it raises the flag and notifies listeners,
		// so listeners can already read the stored answer.
		getRangeNextRequest.SetAnswer(new ServiceAnswer<LeaderboardScoreAnswer>(delegate (LeaderboardScoreAnswer range)
		{
			Print.Log(StringDecryptor.GetString(-2055278302) + range.mxs + StringDecryptor.GetString(-2055278235) + range.mxr);
			this._response = range;
			this._request_done = true;
			this._onNewRangeStatusArrivedAction();
		}, new Action<ServiceBehaviour>(this.GetRangeFailed)));
		getRangeNextRequest.Execute();
		Print.Log(StringDecryptor.GetString(-2055278337));
	}

	public void ShowLastBattleScore()
	{
		// All four checks must pass. For example, previousRank 5 and newRank 7 with mxr above zero
		// opens the screen, while previousRank 0, or newRank 5 against previousRank 5, does not.
		if (this.RangeUpView != null && this._response.mxr > 0u && this._response.newRank > this._response.previousRank && this._response.previousRank > 0u)
		{
			this.RangeUpView.SetValues(this._response.previousRank, this._response.newRank);
			this.Navigator.ShowScreen(GuiScreens.LastBattleScore, GuiInputType.Show);
		}
	}

	public ScreenResult Show()
	{
		this.RangeUpView.PlayShowAnimations();
		return ScreenResult.Success;
	}

	public bool OnExit()
	{
		this.RangeUpView.PlayHideAnimations();
		return false;
	}

	public bool IsOpen()
	{
		return this.RangeUpView != null && this.RangeUpView.IsActive();
	}

	private void GetRangeFailed(ServiceBehaviour error)
	{
		Print.Log(StringDecryptor.GetString(-2055278213));
		this._request_done = true;
		this._response.Clear();
		ErrorWindow.ShowStandardErrorWindow(error);
	}
}
