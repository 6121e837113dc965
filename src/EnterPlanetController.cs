/*
 * Drives a modal dialogue that shows boss availability, cooldown times and ranked match time. Show
 * opens it only when the boss service reports the boss unlocked, then subscribes five handlers on
 * the timer and rank services, and each handler pushes its value into the dialogue. OnExit hides
 * the dialogue, removes the same five subscriptions and raises the closed event.
 * OnFrameworkDestroyed removes the subscriptions without hiding the dialogue or notifying anyone.
 */
using System;
using System.Runtime.CompilerServices;
using Svelto.IoC;
using Svelto.Context;

internal sealed class EnterPlanetController : ScreenBase, Framework.ES.IComponent, IWaitForFrameworkDestruction, IGuiScreen
{
    /// <summary>
    /// Assigned from outside. Show, OnExit, every handler and IsOpen all go through it, so it must
    /// be set before Show.
    /// </summary>
    public EnterPlanetDialogue enterPlanetDialogue;

    private RoomListService _sessionService;
    private ITimerService _timerService;
    private IRankService _rankService;
    private IBossService _bossService;

    /// <summary>
    /// Fires when the screen is closed.
    /// </summary>
    private Action _onClosed = delegate { };

    /// <summary>
    /// Synchronized locks on this instance, so concurrent add and remove calls are serialized. The
    /// event starts as an empty delegate, which lets OnExit raise it without a null check.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddClosedListener(Action callback)
    {
        _onClosed += callback;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveClosedListener(Action callback)
    {
        _onClosed -= callback;
    }

    [Inject]
    public RoomListService SessionService
    {
        private get
        {
            return _sessionService;
        }
        set
        {
            _sessionService = value;
        }
    }

    [Inject]
    public ITimerService TimerService
    {
        private get
        {
            return _timerService;
        }
        set
        {
            _timerService = value;
        }
    }

    [Inject]
    public IRankService RankService
    {
        private get
        {
            return _rankService;
        }
        set
        {
            _rankService = value;
        }
    }

    [Inject]
    public IBossService BossService
    {
        private get
        {
            return _bossService;
        }
        set
        {
            _bossService = value;
        }
    }

    public GuiScreens GetScreen()
    {
        return GuiScreens.EnterPlanetDialogue;
    }

    public TopBarStyle GetTopBarStyle()
    {
        return TopBarStyle.FullScreenInterface;
    }

    public ShortCutMode GetShortCutMode()
    {
        return ShortCutMode.OnlyEsc;
    }

    public bool IsModal()
    {
        return true;
    }

    /// <summary>
    /// When the boss is locked, nothing is shown or subscribed and the caller gets Refused.
    /// Otherwise the dialogue is shown, given its initial boss availability, and then kept current
    /// by the listeners added here.
    /// </summary>
    public ScreenResult Show()
    {
        if (BossService.IsUnlocked())
        {
            enterPlanetDialogue.Show();
            enterPlanetDialogue.SetBossAvailaility(TimerService.IsBossAvailable());
            TimerService.AddCooldownChangedListener(OnCooldownChanged);
            TimerService.AddBossTickListener(OnBossAvailabilityTicked);
            TimerService.AddCurrentCooldownListener(OnCurrentCooldownChanged);
            RankService.AddBossAvailabilityListener(OnBossAvailabilityChanged);
            RankService.AddMatchTimeListener(OnMatchTimeChanged);
            return ScreenResult.Shown;
        }
        return ScreenResult.Refused;
    }

    public bool OnExit()
    {
        enterPlanetDialogue.Hide();
        TimerService.RemoveCooldownChangedListener(OnCooldownChanged);
        TimerService.RemoveBossTickListener(OnBossAvailabilityTicked);
        TimerService.RemoveCurrentCooldownListener(OnCurrentCooldownChanged);
        RankService.RemoveBossAvailabilityListener(OnBossAvailabilityChanged);
        RankService.RemoveMatchTimeListener(OnMatchTimeChanged);
        _onClosed();
        return true;
    }

    /// <summary>
    /// Performs the same five removals as OnExit, so teardown leaves no subscription on the
    /// services even if the screen was never exited.
    /// </summary>
    public void OnFrameworkDestroyed()
    {
        TimerService.RemoveCooldownChangedListener(OnCooldownChanged);
        TimerService.RemoveBossTickListener(OnBossAvailabilityTicked);
        TimerService.RemoveCurrentCooldownListener(OnCurrentCooldownChanged);
        RankService.RemoveBossAvailabilityListener(OnBossAvailabilityChanged);
        RankService.RemoveMatchTimeListener(OnMatchTimeChanged);
    }

    public void OnTotalCooldownChanged(int totalCooldown)
    {
        enterPlanetDialogue.SetTotalCooldownTime(totalCooldown);
    }

    public void OnCurrentCooldownChanged(int time)
    {
        enterPlanetDialogue.SetCurrentCooldownTime(time);
    }

    public void OnMatchTimeChanged(int time)
    {
        enterPlanetDialogue.SetRankMatchTime(time);
    }

    public void OnCooldownChanged()
    {
        enterPlanetDialogue.SetBossAvailaility(TimerService.IsBossAvailable());
    }

    /// <summary>
    /// Ignores the passed flag and asks the timer service again. This handler, OnCooldownChanged
    /// and OnBossAvailabilityTicked therefore all set the dialogue from the same source.
    /// </summary>
    public void OnBossAvailabilityChanged(bool available)
    {
        enterPlanetDialogue.SetBossAvailaility(TimerService.IsBossAvailable());
    }

    public void OnBossAvailabilityTicked()
    {
        enterPlanetDialogue.SetBossAvailaility(TimerService.IsBossAvailable());
    }

    public bool IsOpen()
    {
        return enterPlanetDialogue.IsActive();
    }
}
