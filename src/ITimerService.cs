using System;

/// <summary>
/// The boss cooldown timer: whether the boss is available, with listeners for its changes and ticks.
/// </summary>
internal interface ITimerService
{
    bool IsBossAvailable();

    void AddCooldownChangedListener(Action listener);

    void RemoveCooldownChangedListener(Action listener);

    void AddBossTickListener(Action listener);

    void RemoveBossTickListener(Action listener);

    void AddCurrentCooldownListener(Action<int> listener);

    void RemoveCurrentCooldownListener(Action<int> listener);
}
