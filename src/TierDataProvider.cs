/*
 * Requests tier levels and values through an ITierDataRequest on injection and keeps the response.
 * Its levels and values go to listeners registered either before or after the response arrives.
 * Request errors go to ErrorWindow.ShowStandardErrorWindow.
 */
using System;
using System.Collections.Generic;
using Svelto.ServiceLayer;

/// <summary>
/// Provides data about levels and their advancements
/// </summary>
internal sealed class TierDataProvider : ComponentBase2, ITierData
{
    Action<List<float>, List<uint>> _onTierDataLoaded;
    TierResponse _tierResponse;
    IServiceRequestFactory _requestFactory;
    /// <summary>
    /// A static no-op shared by all instances, created by the first constructor call.
    /// </summary>
    static System.Action<List<float>, List<uint>> _sEmptyAction;

    public TierDataProvider()
    {
        if (_sEmptyAction == null)
            _sEmptyAction = (a, b) => {};

        _onTierDataLoaded = _sEmptyAction;
    }

    [Svelto.IoC.Inject]
    public IServiceRequestFactory RequestFactory
    {
        private get { return _requestFactory; }
        set { _requestFactory = value; }
    }

    public void OnDependenciesInjected()
    {
        IServiceRequest tierDataRequest = RequestFactory.Create<ITierDataRequest>()
            .SetAnswer(new ServiceAnswer<TierResponse>(
                (response) => 
                {
                    _tierResponse = response;
                    // Listeners added before this point are invoked here and stay subscribed.
                    _onTierDataLoaded(_tierResponse.levels, _tierResponse.values);
                },
                ErrorWindow.ShowStandardErrorWindow));
        tierDataRequest.Execute();
    }

    public void OnTierDataLoaded(System.Action<List<float>, List<uint>> onLevelDataLoaded)
    {
        // Once a response is stored, new listeners get its data immediately instead of being
        // queued.
        if (_tierResponse != null)
        {
            onLevelDataLoaded(_tierResponse.levels, _tierResponse.values);
            return;
        }

        _onTierDataLoaded += onLevelDataLoaded;
    }
}
