using PlayerIOClient;
using UnityEngine;

namespace Mothership.Serverside
{
    /// <summary>
    /// The player's session on the servers: the room connection it last joined, and whether it is ending.
    /// </summary>
    internal sealed class SessionManager
    {
        static SessionManager _instance;

        Connection _roomConnection;

        /// <summary>The one session manager.</summary>
        public static SessionManager GetInstance()
        {
            if (_instance == null)
                _instance = new SessionManager();
            return _instance;
        }

        /// <summary>True while the session ends with the application: no room is joined then.</summary>
        public bool IsEnding()
        {
            return Application.isQuitting;
        }

        /// <summary>Keeps the room connection that the session has just joined.</summary>
        public void SetRoomConnection(Connection roomConnection)
        {
            _roomConnection = roomConnection;
        }

        /// <summary>The connection of the room joined last.</summary>
        public Connection GetRoomConnection()
        {
            return _roomConnection;
        }
    }
}
