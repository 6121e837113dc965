using System;

/// <summary>
/// The current robot's ranking and rank, with listeners for their changes.
/// </summary>
internal interface IRobotRanking
{
    void AddCurrentRankingChangedListener(Action<float, uint> listener);

    void RemoveCurrentRankingChangedListener(Action<float, uint> listener);
}
