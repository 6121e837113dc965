using System;
using Svelto.DataStructures;

/// <summary>
/// The match's game events that others listen to.
/// </summary>
internal interface IGameEvents
{
    void AddOnRobotKilledListener(Action<int, FasterList<CubeHandle>, bool> listener);

    void RemoveOnRobotKilledListener(Action<int, FasterList<CubeHandle>, bool> listener);
}
