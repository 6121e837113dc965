using System;

/// <summary>
/// Ranked matchmaking: whether the queue is blocked, the boss availability and the match time.
/// </summary>
internal interface IRankService
{
    bool IsQueueBlocked();

    /// <summary>True when the player is queued for a special room.</summary>
    bool IsQueuedForSpecialRoom();

    void AddBossAvailabilityListener(Action<bool> listener);

    void RemoveBossAvailabilityListener(Action<bool> listener);

    void AddMatchTimeListener(Action<int> listener);

    void RemoveMatchTimeListener(Action<int> listener);
}
