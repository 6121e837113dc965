using System.Collections.Generic;

/// <summary>
/// The tier table: each level and its value.
/// </summary>
internal sealed class TierResponse
{
    public List<float> levels;
    public List<uint> values;
}
