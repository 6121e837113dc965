using System;
using System.Collections.Generic;
using Svelto.IoC;
using Svelto.ServiceLayer;

/// <summary>
/// The level table: the first listener starts its load from the server; a listener added after the load
/// gets it at once.
/// </summary>
internal sealed class PlayerLevelData : IPlayerLevelData
{
    Action<List<LevelUpData>> _onLoaded = delegate { };
    List<LevelUpData> _levels;
    bool _loading;

    [Inject] internal IServiceRequestFactory RequestFactory { private get; set; }

    public void OnLevelDataLoaded(Action<List<LevelUpData>> onLoaded)
    {
        if (_levels != null)
        {
            onLoaded(_levels);
            return;
        }
        _onLoaded += onLoaded;
        if (_loading)
            return;
        _loading = true;
        RequestFactory.Create<ILevelDataRequest>().SetAnswer(new ServiceAnswer<List<LevelUpData>>(OnLoaded, ErrorWindow.ShowStandardErrorWindow)).Execute();
    }

    void OnLoaded(List<LevelUpData> levels)
    {
        _levels = levels;
        _onLoaded(levels);
    }
}
