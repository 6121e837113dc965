using System;
using PlayerIOClient;

/// <summary>
/// Keeps the player's connection to the game's servers: the client, connected with the user name of the
/// preferences, and the service room that the web services send on.
/// </summary>
internal sealed class ConnectionManager
{
    const string ServiceRoomType = "services";

    static ConnectionManager _instance;

    Client _client;
    Connection _serviceRoom;

    public static ConnectionManager GetInstance()
    {
        if (_instance == null)
            _instance = new ConnectionManager();
        return _instance;
    }

    public string GetUserName()
    {
        return new PreferenceStore().GetString(PreferenceDefaults.UserName);
    }

    /// <summary>The connected client, or null before the first connection.</summary>
    public Client GetClient()
    {
        return _client;
    }

    /// <summary>Runs action with the client, connecting first when there is none.</summary>
    public void RunWithClient(Action<Client> action)
    {
        if (_client == null)
            _client = new Client(GetUserName());
        action(_client);
    }

    /// <summary>Runs action with the player's service room and the client, joining the room first when it is not open.</summary>
    public void RunWithServiceRoom(Action<Connection, Client> action, Action<Exception> onFailed)
    {
        RunWithClient(delegate(Client client)
        {
            if (_serviceRoom != null && _serviceRoom.Connected)
            {
                action(_serviceRoom, client);
                return;
            }
            client.Multiplayer.CreateJoinRoom(client.ConnectUserId, ServiceRoomType, false, null, null, delegate(Connection connection)
            {
                _serviceRoom = connection;
                action(connection, client);
            }, delegate(PlayerIOError error) { onFailed(error); });
        });
    }
}
