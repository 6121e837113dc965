using System.Collections.Generic;

/// <summary>
/// The tier mapping of the matchmaking rooms.
/// </summary>
internal sealed class LoadBalancingResult
{
    /// <summary>Robot tier to the tier of the rooms it joins.</summary>
    public Dictionary<uint, uint> tierMapping;
}
