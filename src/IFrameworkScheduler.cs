using System;

/// <summary>
/// Runs work later, outside the code that asks for it.
/// </summary>
internal interface IFrameworkScheduler
{
    /// <summary>Runs the action on the scheduler's next run.</summary>
    void Schedule(Action action);

    /// <summary>Adds a listener told of the ranking points the player gains.</summary>
    void OnAdvancementGained(Action<uint> onGained);
}
