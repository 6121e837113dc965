/*
 * Hooks Register to the container's injected event and InjectBehaviour to
 * PlayerLoop.componentAdded, then creates the tick engine, maps types in Bind and builds the
 * startup objects in Start. Register then sorts each injected object by the interfaces it
 * implements, and one object can land in several places. Engines and components are matched in
 * both directions, so the order in which they arrive does not change which engine gets which
 * component. Initialization listeners are queued until OnContextInitialized and called at once
 * after it, while destruction listeners are only collected until OnContextDestroyed.
 */
using System;
using System.Collections.Generic;
using Framework.ES;
using Framework.Tick;
using Framework.View;
using Svelto.Context;
using Svelto.Factories;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

/// <summary>
/// The game's composition root: creates the container, binds the game's classes and sets them going.
/// Every injected object is registered: tickables with the tick engine, components with the engines that
/// accept them, framework listeners for initialization and destruction.
/// </summary>
public sealed class GameContext : ICompositionRoot
{
    readonly Container _container = new Container();
    /// <summary>
    /// Reference equality means two distinct objects that are Equal are both registered, while the
    /// same instance injected twice is registered only once.
    /// </summary>
    readonly HashSet<object> _registered = new HashSet<object>(ReferenceEqualityComparer.Instance);
    /// <summary>
    /// Entries are only ever added to these lists here, so a later engine or component can be
    /// matched against everything that arrived before it.
    /// </summary>
    readonly List<IEngine> _engines = new List<IEngine>();
    readonly List<IComponent> _components = new List<IComponent>();
    readonly List<IWaitForFrameworkInitialization> _initializationListeners = new List<IWaitForFrameworkInitialization>();
    readonly List<IWaitForFrameworkDestruction> _destructionListeners = new List<IWaitForFrameworkDestruction>();
    TickEngine _tickEngine;
    /// <summary>
    /// False until OnContextInitialized, and Register reads it to choose between queuing a listener
    /// and calling it immediately.
    /// </summary>
    bool _initialized;

    public IContainer container { get { return _container; } }

    public void OnContextCreated()
    {
        // The hooks are attached before Bind and Start, so every object built or injected there
        // passes through Register.
        _container.injected += Register;
        PlayerLoop.componentAdded += InjectBehaviour;
        // The tick engine must exist before anything is injected, because Register hands tickables
        // to it straight away.
        _tickEngine = new GameObject("TickEngine").AddComponent<TickEngine>();
        Bind();
        Start();
    }

    public void OnContextInitialized()
    {
        // This is set before the loop, so an object injected by a listener's callback is
        // initialized immediately rather than queued into a list that is never read again.
        _initialized = true;
        // Iterating a copy keeps the list unchanged while the listeners run.
        foreach (IWaitForFrameworkInitialization listener in _initializationListeners.ToArray())
            listener.OnFrameworkInitialized();
    }

    public void OnContextDestroyed()
    {
        // Listeners are called in registration order from a copy, and the list is not cleared
        // afterwards.
        foreach (IWaitForFrameworkDestruction listener in _destructionListeners.ToArray())
            listener.OnFrameworkDestroyed();
    }

    /// <summary>
    /// Each Bind maps the type that is requested to the class that is built for it. Several classes
    /// are bound both under their own type and under an interface, such as PauseMenuController and
    /// IPauseMenuController.
    /// </summary>
    void Bind()
    {
        _container.Bind<CommandFactory, CommandFactory>();
        _container.Bind<PreferenceStore, PreferenceStore>();
        _container.Bind<PreferencesInitializer, PreferencesInitializer>();
        _container.Bind<PathRegistry, PathRegistry>();
        _container.Bind<GuiScreenState, GuiScreenState>();
        _container.Bind<BlurEffectToggle, BlurEffectToggle>();
        _container.Bind<InfoDialogueScreen, InfoDialogueScreen>();
        _container.Bind<ObsoleteCubesChecker, ObsoleteCubesChecker>();
        _container.Bind<PauseMenuController, PauseMenuController>();
        _container.Bind<IPauseMenuController, PauseMenuController>();
        _container.Bind<GarageScreenController, GarageScreenController>();
        _container.Bind<GarageService, GarageService>();
        _container.Bind<InputEngine, InputEngine>();
        _container.Bind<IInputService, InputEngine>();
        _container.Bind<CharacterInputHandler, CharacterInputHandler>();
        _container.Bind<PlayerSetupService, PlayerSetupService>();
        _container.Bind<IDispatchWorldSwitching, PlayerSetupService>();
        _container.Bind<IServiceRequestFactory, ServiceRequestFactory>();
        _container.Bind<ErrorWindow, ErrorWindow>();
        _container.Bind<RangeUpScreenController, RangeUpScreenController>();
        _container.Bind<TierDataProvider, TierDataProvider>();
        _container.Bind<ITierData, TierDataProvider>();
        _container.Bind<RPEarnedTracker, RPEarnedTracker>();
        _container.Bind<ITotalRPEarned, RPEarnedTracker>();
        _container.Bind<NetworkStatusMonitor, NetworkStatusMonitor>();
        _container.Bind<UserProfileData, UserProfileData>();
        _container.Bind<RoomListService, RoomListService>();
        _container.Bind<RoomJoinController, RoomJoinController>();
        _container.Bind<EnterPlanetController, EnterPlanetController>();
        _container.Bind<CubeRegistry, CubeRegistry>();
        _container.Bind<EntityRegistry, EntityRegistry>();
        _container.Bind<DrivingSeatTracker, DrivingSeatTracker>();
        _container.Bind<GameObjectFactory, GameObjectFactory>();
        _container.Bind<IGameObjectFactory, GameObjectFactory>();
        _container.Bind<ICubeFactory, CubeFactory>();
        _container.Bind<IEditorCubeFactory, CubeFactory>();
        _container.Bind<DamageSystem, DamageSystem>();
        _container.Bind<CubeDamageRouter, CubeDamageRouter>();
        _container.Bind<HitEffectApplier, HitEffectApplier>();
        _container.Bind<IWeaponFactory, WeaponFactory>();
        _container.Bind<ObjectRegistry, ObjectRegistry>();
        _container.Bind<EventSender, EventSender>();
        _container.Bind<EventBus, EventBus>();
        _container.Bind<CommandDispatcher, CommandDispatcher>();
        _container.Bind<GameEvents, GameEvents>();
        _container.Bind<IGameEvents, GameEvents>();
        _container.Bind<IFrameworkScheduler, FrameworkScheduler>();
        _container.Bind<KillBonusNotifier, KillBonusNotifier>();
        _container.Bind<ExitFlagWatcher, ExitFlagWatcher>();
        _container.Bind<Mothership.IWallet, Mothership.Wallet>();
        _container.Bind<PremiumPurchaseController, PremiumPurchaseController>();
        _container.Bind<IPlayerLevel, PlayerLevel>();
        _container.Bind<IPlayerLevelData, PlayerLevelData>();
        _container.Bind<PlayerLevelProgress, PlayerLevelProgress>();
        _container.Bind<IPlayerLevelAdvancementController, PlayerLevelProgress>();
        _container.Bind<CountdownTimer, CountdownTimer>();
        _container.Bind<ITimerEvents, MatchTimerDisplay>();
        _container.Bind<LevelStartNotifier, LevelStartNotifier>();
        _container.Bind<MachineUpdaterRegistry, MachineUpdaterRegistry>();
        _container.Bind<IServerTimeClient, ServerTimeClient>();
        _container.Bind<HudController, HudController>();
        _container.Bind<SpawnPointService, SpawnPointService>();
        _container.Bind<EventSink, EventSink>();
        _container.Bind<TeamBaseCaptureController, TeamBaseCaptureController>();
        _container.Bind<Framework.Service.PlayerIdProvider, Framework.Service.PlayerIdProvider>();
        _container.Bind<Framework.Service.DetectionService, Framework.Service.DetectionService>();
        _container.Bind<Feedback.ThreatIndicator, Feedback.ThreatIndicator>();
        _container.Bind<UDB.BaseTimingConfig, UDB.BaseTimingConfig>();
        _container.Bind<PlayerSourceService, PlayerSourceService>();
        _container.Bind<LevelSourceService, LevelSourceService>();
        _container.Bind<Svelto.Context.MonoBehaviourFactory, Svelto.Context.MonoBehaviourFactory>();
        _container.Bind<EffectPlayer, EffectPlayer>();
        _container.Bind<GameObjectPool, GameObjectPool>();
        _container.Bind<IRequestBeamFire, RequestBeamFireCommand>();
        _container.Bind<NanoBeamInputEngine, NanoBeamInputEngine>();
        _container.Bind<WeaponFirer, WeaponFirer>();
        _container.Bind<HitDetectorService, HitDetectorService>();
    }

    void Start()
    {
        _container.Build<PreferencesInitializer>();
        // The GuiScreenState that Build returns is kept, so the same instance is passed to the two
        // input handlers constructed below.
        GuiScreenState screenState = _container.Build<GuiScreenState>();
        _container.Build<InfoDialogueScreen>();
        _container.Build<PauseMenuController>();
        _container.Build<GarageScreenController>();
        // Objects that need constructor arguments are made with new and then handed to Inject to
        // receive their dependencies.
        _container.Inject(new ShortcutInputHandler(screenState));
        _container.Inject(new PauseMenuInputTick(screenState));
        // InfoDialogueScreen is built above before this view is added. Once the view is injected,
        // its OnDependenciesInjected passes itself to its injected InfoDialogueScreen.
        AddView<GenericInfoDialogue>("InfoDialogue");
        AddView<PauseMenuWidget>("PauseMenu");
        new GameObject("InterfaceBlur").AddComponent<InterfaceBlurEffect>();
        _container.Build<InputEngine>();
        _container.Build<CharacterInputHandler>();
        _container.Build<NanoBeamInputEngine>();
        // Bind maps IDispatchWorldSwitching to PlayerSetupService, so that is the class built for
        // this constructor argument.
        _container.Inject(new WorldSwitchEngine(_container.Build<IDispatchWorldSwitching>()));
        // Two separate ScreenFade objects are injected, differing only in their constructor flag.
        _container.Inject(new ScreenFade(false));
        _container.Inject(new ScreenFade(true));
        _container.Build<ErrorWindow>();
        _container.Build<RangeUpScreenController>();
        AddView<RangeUpWidget>("RangeUp");
        _container.Build<DrivingSeatTracker>();
        _container.Build<KillBonusNotifier>();
        _container.Build<ExitFlagWatcher>();
        // When the garage view is injected, it creates its GaragePurchaseController with the
        // injected container.
        AddView<GarageView>("GarageView");
        _container.Build<TeamBaseCaptureController>();
        _container.Build<MachineUpdaterRegistry>();
    }

    /// <summary>Adds a view, hidden until its screen shows it; the context injects it as it is added.</summary>
    static void AddView<T>(string name) where T : Component
    {
        GameObject view = new GameObject(name);
        // Because the GameObject is deactivated before the component is added, the view starts
        // hidden and Unity defers its Awake and OnEnable until something activates it, as
        // GenericInfoDialogue.Open does.
        view.SetActive(false);
        view.AddComponent<T>();
    }

    void InjectBehaviour(Component component)
    {
        // Non-MonoBehaviour components such as Transform are skipped. So is the tick engine's own
        // behaviour, which OnContextCreated adds after this handler is attached.
        if (component is MonoBehaviour && !(component is TickEngine))
            _container.Inject(component);
    }

    /// <summary>Sets an object going: tick, engine, components and framework listeners.</summary>
    void Register(object instance)
    {
        // HashSet.Add returns false for an instance already seen, so a second injection of that
        // instance neither ticks it twice nor queues a duplicate listener.
        if (!_registered.Add(instance))
            return;
        // Each interface check is independent. For example, FrameworkScheduler is an ITickable, so
        // its Tick runs from the tick engine's Update.
        ITickable tickable = instance as ITickable;
        if (tickable != null)
            _tickEngine.Add(tickable);
        IFixedTickable fixedTickable = instance as IFixedTickable;
        if (fixedTickable != null)
            _tickEngine.Add(fixedTickable);
        IEngine engine = instance as IEngine;
        if (engine != null)
            AddEngine(engine);
        // AddEngine runs before AddComponent, so an object that is both an engine and a component
        // is already in _engines and receives itself if its accepted types match it.
        IComponent component = instance as IComponent;
        if (component != null)
            AddComponent(component);
        IWaitForFrameworkInitialization initializationListener = instance as IWaitForFrameworkInitialization;
        if (initializationListener != null)
        {
            // A listener that arrives after OnContextInitialized is never stored; it is called
            // once, on the spot.
            if (_initialized)
                initializationListener.OnFrameworkInitialized();
            else
                _initializationListeners.Add(initializationListener);
        }
        IWaitForFrameworkDestruction destructionListener = instance as IWaitForFrameworkDestruction;
        if (destructionListener != null)
            _destructionListeners.Add(destructionListener);
    }

    void AddEngine(IEngine engine)
    {
        _engines.Add(engine);
        // A late engine receives every earlier component it accepts.
        foreach (IComponent component in _components)
        {
            if (Accepts(engine, component))
                engine.Add(component);
        }
    }

    void AddComponent(IComponent component)
    {
        _components.Add(component);
        // A late component goes to every earlier engine that accepts it, and at most once per
        // engine, because Accepts returns at the first matching type.
        foreach (IEngine engine in _engines)
        {
            if (Accepts(engine, component))
                engine.Add(component);
        }
    }

    static bool Accepts(IEngine engine, IComponent component)
    {
        // AcceptedComponents is queried on every check. An empty array accepts nothing, and
        // because IsInstanceOfType matches subclasses and interfaces, accepting typeof(IComponent)
        // takes every component.
        foreach (Type type in engine.AcceptedComponents())
        {
            if (type.IsInstanceOfType(component))
                return true;
        }
        return false;
    }
}
