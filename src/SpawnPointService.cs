using System.Collections.Generic;

/// <summary>
/// The spawn points of each level and which of them are used; once every point of a level is used,
/// they are all free again.
/// </summary>
internal sealed class SpawnPointService
{
    readonly Dictionary<int, List<SpawningPoint>> _points = new Dictionary<int, List<SpawningPoint>>();
    readonly Dictionary<int, HashSet<uint>> _used = new Dictionary<int, HashSet<uint>>();

    public void AddSpawnPoint(int levelId, SpawningPoint point)
    {
        if (!_points.ContainsKey(levelId))
        {
            _points[levelId] = new List<SpawningPoint>();
            _used[levelId] = new HashSet<uint>();
        }
        _points[levelId].Add(point);
    }

    /// <summary>The first spawn point of the level that is not used.</summary>
    public uint NextSpawnPointIndex(int levelId)
    {
        HashSet<uint> used = _used[levelId];
        if (used.Count >= _points[levelId].Count)
            used.Clear();
        uint index = 0;
        while (used.Contains(index))
            index++;
        return index;
    }

    public void MarkSpawnPointUsed(uint index, int levelId)
    {
        _used[levelId].Add(index);
    }

    public SpawningPoint GetSpawnPoint(uint index, int levelId)
    {
        return _points[levelId][(int)index];
    }
}
