using System;
using System.Collections.Generic;

/// <summary>
/// The level table: the RP each level needs, loaded from the server.
/// </summary>
internal interface IPlayerLevelData
{
    /// <summary>Runs the callback with the table once it is loaded (at once if it is).</summary>
    void OnLevelDataLoaded(Action<List<LevelUpData>> onLoaded);
}
