using System;

/// <summary>
/// Runs work later, outside the code that asks for it.
/// </summary>
internal interface IFrameworkScheduler
{
    /// <summary>Runs the action on the scheduler's next run.</summary>
    void Schedule(Action action);
}
