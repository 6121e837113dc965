using System;
using System.Collections.Generic;

/// <summary>
/// The tier table, handed to listeners once loaded.
/// </summary>
internal interface ITierData
{
    void OnTierDataLoaded(Action<List<float>, List<uint>> onLevelDataLoaded);
}
