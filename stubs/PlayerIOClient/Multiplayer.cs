// Stand-in for the PlayerIO client SDK's Multiplayer and the game's room servers: an in-memory lobby of rooms
// that the host or a test put in; joined rooms send to the room handler that the host or a test set.
using System.Collections.Generic;
using UnityEngine;

namespace PlayerIOClient
{
    public sealed class Multiplayer
    {
        /// <summary>The rooms of the lobby; emptied with the scene.</summary>
        public static readonly List<RoomInfo> lobby = new List<RoomInfo>();

        /// <summary>Gets every message sent on a joined room; set by the host or a test.</summary>
        public static System.Action<Connection, Message> roomHandler;

        /// <summary>While set, by the host or a test, ListRooms fails with this error.</summary>
        public static PlayerIOError listError;

        static Multiplayer()
        {
            PlayerLoop.cleared += () => { lobby.Clear(); roomHandler = null; listError = null; };
        }

        /// <summary>Answers the lobby's rooms of roomType whose data holds every search criterion.</summary>
        public void ListRooms(string roomType, Dictionary<string, string> searchCriteria, int resultLimit, int resultOffset, Callback<RoomInfo[]> successCallback, Callback<PlayerIOError> errorCallback)
        {
            if (listError != null)
            {
                errorCallback(listError);
                return;
            }
            List<RoomInfo> found = new List<RoomInfo>();
            foreach (RoomInfo room in lobby)
            {
                if (room.RoomType == roomType && Matches(room, searchCriteria))
                    found.Add(room);
            }
            successCallback(found.ToArray());
        }

        /// <summary>Joins the room of that id, adding it to the lobby first when there is none.</summary>
        public void CreateJoinRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, Dictionary<string, string> joinData, Callback<Connection> successCallback, Callback<PlayerIOError> errorCallback)
        {
            RoomInfo room = lobby.Find(r => r.Id == roomId);
            if (room == null)
            {
                room = new RoomInfo(roomId, roomType, 0, roomData == null ? null : new Dictionary<string, string>(roomData));
                lobby.Add(room);
            }
            room.OnlineUsers++;
            successCallback(new Connection((connection, message) =>
            {
                if (roomHandler != null)
                    roomHandler(connection, message);
            }));
        }

        static bool Matches(RoomInfo room, Dictionary<string, string> criteria)
        {
            if (criteria != null)
            {
                foreach (KeyValuePair<string, string> criterion in criteria)
                {
                    string value;
                    if (!room.RoomData.TryGetValue(criterion.Key, out value) || value != criterion.Value)
                        return false;
                }
            }
            return true;
        }
    }
}
