using System;

/// <summary>
/// The total ranking points earned, handed to listeners once loaded.
/// </summary>
internal interface ITotalRPEarned
{
    void OnTotalRPEarnedLoaded(Action<uint> callback);

    void ChangeTotalRPEarned(int delta);
}
