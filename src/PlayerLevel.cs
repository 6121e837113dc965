using System;
using Svelto.IoC;
using Svelto.ServiceLayer;

/// <summary>
/// The player's level: the first listener starts its load from the server; a listener added after the load
/// gets it at once, and level-ups after the load are told to the listeners.
/// </summary>
internal sealed class PlayerLevel : IPlayerLevel
{
    Action<uint> _onChanged = delegate { };
    uint _level;
    bool _loaded;
    bool _loading;

    [Inject] internal IServiceRequestFactory RequestFactory { private get; set; }

    public void OnPlayerLevelChanged(Action<uint> onChanged)
    {
        _onChanged += onChanged;
        if (_loaded)
            onChanged(_level);
        else if (!_loading)
        {
            _loading = true;
            RequestFactory.Create<IPlayerLevelRequest>().SetAnswer(new ServiceAnswer<uint>(OnLoaded, ErrorWindow.ShowStandardErrorWindow)).Execute();
        }
    }

    public void SetPlayerLevel(uint level)
    {
        _level = level;
    }

    public void SetPlayerLevelAfterLoad(uint level)
    {
        if (level == _level)
            return;
        _level = level;
        _onChanged(level);
    }

    void OnLoaded(uint level)
    {
        _level = level;
        _loaded = true;
        _onChanged(level);
    }
}
