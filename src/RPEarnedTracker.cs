/*
 * Loads the player's total RP earned from a service once dependencies are injected, keeping it in
 * the first element of the returned array. Callers get the loaded value immediately, or queued
 * until the load finishes, and can subscribe to later changes made through ChangeTotalRPEarned.
 */
using System;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class RPEarnedTracker : ComponentBase2, ITotalRPEarned
{
    private Action<uint> _onLoaded = delegate { };
    private Action<uint> _onChanged = delegate { };
    private uint[] _totalRPEarned;
    private IServiceRequestFactory _requestFactory;

    [Inject]
    public IServiceRequestFactory RequestFactory
    {
        private get
        {
            return _requestFactory;
        }
        set
        {
            _requestFactory = value;
        }
    }

    public void OnDependenciesInjected()
    {
        LoadTotalRPEarned();
    }

    public void OnTotalRPEarnedLoaded(Action<uint> callback)
    {
        if (_totalRPEarned != null)
        {
            callback(_totalRPEarned[0]);
        }
        else
        {
            _onLoaded += callback;
        }
    }

    public void OnTotalRPEarnedChanged(Action<uint> callback)
    {
        _onChanged += callback;
    }

    /// <summary>
    /// Does nothing before the load. Afterwards it adds the signed delta, so 100 with -30 gives 70,
    /// and notifies change listeners.
    /// </summary>
    public void ChangeTotalRPEarned(int delta)
    {
        if (_totalRPEarned != null)
        {
            int total = (int)_totalRPEarned[0] + delta;
            _totalRPEarned[0] = (uint)total;
            _onChanged(_totalRPEarned[0]);
        }
    }

    private void LoadTotalRPEarned()
    {
        IServiceRequest request = RequestFactory.Create<IRPRequest>().SetAnswer(new ServiceAnswer<uint[]>(OnLoaded, OnError));
        request.Execute();
    }

    private void OnLoaded(uint[] totalRPEarned)
    {
        _totalRPEarned = totalRPEarned;
        _onLoaded(_totalRPEarned[0]);
        // A zero delta raises the changed event, so change subscribers also receive the loaded
        // value.
        ChangeTotalRPEarned(0);
    }

    /// <summary>
    /// After an error the total stays unloaded, so queued load callbacks don't run and later
    /// changes are ignored.
    /// </summary>
    private void OnError(ServiceBehaviour error)
    {
        ErrorWindow.ShowStandardErrorWindow(error);
    }
}
