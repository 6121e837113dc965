using System.Collections.Generic;

/// <summary>
/// Tells whether a shot hit: whether it damaged a cube of a machine other than the shooter's.
/// </summary>
internal sealed class HitDetectorService
{
    public bool DetectHit(Dictionary<int, DamageBatch> results, int shooterId)
    {
        foreach (KeyValuePair<int, DamageBatch> result in results)
        {
            if (result.Key != shooterId && result.Value.damagedCubes.Count > 0)
                return true;
        }
        return false;
    }
}
