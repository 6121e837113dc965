/*
 * Queues actions and runs each one once, in the order it was scheduled, on the next tick after it
 * was scheduled.
 */
using System;
using System.Collections.Generic;
using Framework.Tick;

/// <summary>
/// Runs the actions scheduled before each tick, once.
/// </summary>
internal sealed class FrameworkScheduler : IFrameworkScheduler, ITickable
{
    readonly List<Action> _scheduled = new List<Action>();
    Action<uint> _onAdvancementGained = delegate { };

    public void Schedule(Action action)
    {
        _scheduled.Add(action);
    }

    public void OnAdvancementGained(Action<uint> onGained)
    {
        _onAdvancementGained += onGained;
    }

    public void Tick(float deltaTime)
    {
        // The queue is copied and cleared before running, so an action scheduled by a running
        // action waits for the following tick. If an action throws, the rest of that batch is not
        // run.
        Action[] due = _scheduled.ToArray();
        _scheduled.Clear();
        foreach (Action action in due)
            action();
    }
}
