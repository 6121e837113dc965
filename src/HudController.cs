using System;
using System.Collections.Generic;

/// <summary>
/// The battle HUD: runs queued work on its next update and keeps the HUD mode.
/// </summary>
internal sealed class HudController : Framework.Tick.ITickable
{
    public enum HudMode
    {
        Default,
        TeamBase
    }

    readonly Queue<Action> _queued = new Queue<Action>();

    public HudMode mode { get; private set; }

    /// <summary>Runs the action on the HUD's next update.</summary>
    public void Enqueue(Action action)
    {
        _queued.Enqueue(action);
    }

    /// <summary>Sets the HUD mode.</summary>
    public void SetMode(HudMode hudMode)
    {
        mode = hudMode;
    }

    public void Tick(float deltaTime)
    {
        for (int count = _queued.Count; count > 0; count--)
            _queued.Dequeue()();
    }
}
