using System;

/// <summary>
/// The player's level: loaded from the server, then set as the player advances.
/// </summary>
internal interface IPlayerLevel
{
    /// <summary>Adds a listener told the level once it is loaded and at each level-up after.</summary>
    void OnPlayerLevelChanged(Action<uint> onChanged);

    /// <summary>Sets the level without telling the listeners.</summary>
    void SetPlayerLevel(uint level);

    /// <summary>Sets a level reached after the load and tells the listeners.</summary>
    void SetPlayerLevelAfterLoad(uint level);
}
