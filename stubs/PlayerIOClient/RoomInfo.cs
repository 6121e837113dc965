// Stand-in for the PlayerIO client SDK's RoomInfo: a room of the lobby as ListRooms gives it.
using System.Collections.Generic;

namespace PlayerIOClient
{
    public sealed class RoomInfo
    {
        public RoomInfo(string id, string roomType, int onlineUsers, Dictionary<string, string> roomData)
        {
            Id = id;
            RoomType = roomType;
            OnlineUsers = onlineUsers;
            RoomData = roomData ?? new Dictionary<string, string>();
        }

        public string Id { get; private set; }

        public string RoomType { get; private set; }

        public int OnlineUsers { get; set; }

        public Dictionary<string, string> RoomData { get; private set; }
    }
}
