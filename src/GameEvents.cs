using System;
using Svelto.DataStructures;

/// <summary>
/// Tells its listeners of the match's game events.
/// </summary>
internal sealed class GameEvents : IGameEvents
{
    Action<int, FasterList<CubeHandle>, bool> _onRobotKilled;

    public void AddOnRobotKilledListener(Action<int, FasterList<CubeHandle>, bool> listener)
    {
        _onRobotKilled += listener;
    }

    public void RemoveOnRobotKilledListener(Action<int, FasterList<CubeHandle>, bool> listener)
    {
        _onRobotKilled -= listener;
    }

    /// <summary>A robot was killed: its player id, its cubes and whether the local player killed it.</summary>
    public void RobotKilled(int playerId, FasterList<CubeHandle> cubes, bool hasLocalPlayerKilled)
    {
        if (_onRobotKilled != null)
            _onRobotKilled(playerId, cubes, hasLocalPlayerKilled);
    }
}
