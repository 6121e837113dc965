using System.Collections.Generic;
using PlayerIOClient;

/// <summary>
/// A listed matchmaking room and the rankings it admits, read from its room data.
/// </summary>
internal sealed class RoomEntry
{
    readonly RoomInfo _roomInfo;

    public RoomEntry(RoomInfo roomInfo)
    {
        _roomInfo = roomInfo;
    }

    public RoomInfo GetRoomInfo()
    {
        return _roomInfo;
    }

    public Dictionary<string, string> GetRoomData()
    {
        return _roomInfo.RoomData;
    }

    /// <summary>True when ranking lies within the room's min_rank and max_rank; a missing bound admits all.</summary>
    public bool IsRankAllowed(float ranking)
    {
        string bound;
        if (_roomInfo.RoomData.TryGetValue("min_rank", out bound) && ranking < float.Parse(bound, System.Globalization.CultureInfo.InvariantCulture))
            return false;
        return !_roomInfo.RoomData.TryGetValue("max_rank", out bound) || ranking <= float.Parse(bound, System.Globalization.CultureInfo.InvariantCulture);
    }
}
