using System;
using System.Collections.Generic;
using Framework.ES;
using Framework.Tick;
using Svelto.Context;
using Svelto.IoC;
using UnityEngine;

/// <summary>
/// The game's composition root: creates the container, binds the game's classes and sets them going.
/// Every injected object is registered: tickables with the tick engine, components with the engines that
/// accept them, framework listeners for initialization and destruction.
/// </summary>
public sealed class GameContext : ICompositionRoot
{
    readonly Container _container = new Container();
    readonly HashSet<object> _registered = new HashSet<object>(ReferenceEqualityComparer.Instance);
    readonly List<IEngine> _engines = new List<IEngine>();
    readonly List<IComponent> _components = new List<IComponent>();
    readonly List<IWaitForFrameworkInitialization> _initializationListeners = new List<IWaitForFrameworkInitialization>();
    readonly List<IWaitForFrameworkDestruction> _destructionListeners = new List<IWaitForFrameworkDestruction>();
    TickEngine _tickEngine;
    bool _initialized;

    public IContainer container { get { return _container; } }

    public void OnContextCreated()
    {
        _container.injected += Register;
        PlayerLoop.componentAdded += InjectBehaviour;
        _tickEngine = new GameObject("TickEngine").AddComponent<TickEngine>();
        Bind();
        Start();
    }

    public void OnContextInitialized()
    {
        _initialized = true;
        foreach (IWaitForFrameworkInitialization listener in _initializationListeners.ToArray())
            listener.OnFrameworkInitialized();
    }

    public void OnContextDestroyed()
    {
        foreach (IWaitForFrameworkDestruction listener in _destructionListeners.ToArray())
            listener.OnFrameworkDestroyed();
    }

    void Bind()
    {
        _container.Bind<CommandFactory, CommandFactory>();
        _container.Bind<PreferenceStore, PreferenceStore>();
        _container.Bind<PreferencesInitializer, PreferencesInitializer>();
        _container.Bind<PathRegistry, PathRegistry>();
        _container.Bind<CountdownTimer, CountdownTimer>();
        _container.Bind<ITimerEvents, MatchTimerDisplay>();
        _container.Bind<LevelStartNotifier, LevelStartNotifier>();
        _container.Bind<MachineUpdaterRegistry, MachineUpdaterRegistry>();
    }

    void Start()
    {
        _container.Build<PreferencesInitializer>();
    }

    void InjectBehaviour(Component component)
    {
        if (component is MonoBehaviour && !(component is TickEngine))
            _container.Inject(component);
    }

    /// <summary>Sets an object going: tick, engine, components and framework listeners.</summary>
    void Register(object instance)
    {
        if (!_registered.Add(instance))
            return;
        ITickable tickable = instance as ITickable;
        if (tickable != null)
            _tickEngine.Add(tickable);
        IFixedTickable fixedTickable = instance as IFixedTickable;
        if (fixedTickable != null)
            _tickEngine.Add(fixedTickable);
        IEngine engine = instance as IEngine;
        if (engine != null)
            AddEngine(engine);
        IComponent component = instance as IComponent;
        if (component != null)
            AddComponent(component);
        IWaitForFrameworkInitialization initializationListener = instance as IWaitForFrameworkInitialization;
        if (initializationListener != null)
        {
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
        foreach (IComponent component in _components)
        {
            if (Accepts(engine, component))
                engine.Add(component);
        }
    }

    void AddComponent(IComponent component)
    {
        _components.Add(component);
        foreach (IEngine engine in _engines)
        {
            if (Accepts(engine, component))
                engine.Add(component);
        }
    }

    static bool Accepts(IEngine engine, IComponent component)
    {
        foreach (Type type in engine.AcceptedComponents())
        {
            if (type.IsInstanceOfType(component))
                return true;
        }
        return false;
    }
}
