/*
 * Asks the server for a kill bonus when the local player kills a robot. It subscribes to
 * robot-killed game events once dependencies are injected and unsubscribes when the framework is
 * destroyed. On a kill by the local player it schedules, through the framework scheduler, a
 * KillBonusRequest carrying the killed player's id.
 */
using Svelto.IoC;
using Svelto.Context;
using Svelto.DataStructures;

internal sealed class KillBonusNotifier : ComponentBase2, IWaitForFrameworkDestruction
{
    IGameEvents _gameEvents;
    IFrameworkScheduler _frameworkScheduler;
    CubeRegistry _playerStats;
    EventSender _networkSender;
    [Inject]
    public IGameEvents GameEvents
    {
        private get
        {
            return _gameEvents;
        }
        set
        {
            _gameEvents = value;
        }
    }

    [Inject]
    public IFrameworkScheduler FrameworkScheduler
    {
        private get
        {
            return _frameworkScheduler;
        }
        set
        {
            _frameworkScheduler = value;
        }
    }

    [Inject]
    public CubeRegistry PlayerStats
    {
        private get
        {
            return _playerStats;
        }
        set
        {
            _playerStats = value;
        }
    }

    [Inject]
    internal EventSender NetworkSender
    {
        private get
        {
            return _networkSender;
        }
        set
        {
            _networkSender = value;
        }
    }

    public void OnDependenciesInjected()
    {
        GameEvents.AddOnRobotKilledListener(OnRobotKilled);
    }

    public void OnFrameworkDestroyed()
    {
        GameEvents.RemoveOnRobotKilledListener(OnRobotKilled);
    }

    /// <summary>
    /// Only kills flagged as made by the local player produce a request.
    /// </summary>
    private void OnRobotKilled(int aPlayerId, FasterList<CubeHandle> aCubes, bool hasLocalPlayerKilled)
    {
        if (hasLocalPlayerKilled)
        {
            sendKillNetMessage(PlayerStats.GetLocalPlayerId(), aPlayerId);
        }
    }

    private void sendKillNetMessage(int aLocalPlayerId, int aKilledPlayerId)
    {
        // The send is deferred to the scheduler instead of running inside the event callback, and
        // the lambda captures the killed player's id.
        FrameworkScheduler.Schedule(() =>
        {
            SendRobotKilled(aKilledPlayerId);
        });
    }

    private void SendRobotKilled(int aKilledPlayerId)
    {
        // The killed player's id is wrapped in IntValueSerializable as the event body.
        NetworkSender.SendEvent(NetworkEvents.NetworkEvent.KillBonusRequest, new IntValueSerializable(aKilledPlayerId));
    }
}
