using System;

/// <summary>
/// The player's progress through the current level, from 0 to 1, once loaded and as it changes.
/// </summary>
internal interface IPlayerLevelAdvancementController
{
    void OnPlayerLevelProgressLoaded(Action<float> onLoaded);
    void OnPlayerLevelProgressChanged(Action<float> onChanged);
    void RemovePlayerLevelProgressLoaded(Action<float> onLoaded);
    void RemovePlayerLevelProgressChanged(Action<float> onChanged);
}
