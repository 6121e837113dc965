/*
 * Tests room lookup through the room manager's cache and a service room connection's request and
 * reply handling, against an in-memory lobby and room handler.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient;
using Xunit;

public class RoomTests
{
    static void AddShipRoom(string id, string ship, int users)
    {
        // Lists a room in the lobby with the given user count and its main ship id.
        Multiplayer.lobby.Add(new RoomInfo(id, "set_ship_positions", users, new Dictionary<string, string> { { "main_ship_id", ship } }));
    }

    static string FindRoom()
    {
        // The sentinel stays unchanged only if the callback never runs.
        string found = "no answer";
        MultiplayerRoomManager.GetInstance().FindOrCreateRoom("app", "ship", id => found = id);
        return found;
    }

    [Fact]
    public void FindOrCreateRoomGivesTheFirstNotFullRoomOfTheShipAndKeepsIt()
    {
        new TestGame();
        // Rooms with 2 or more users count as full.
        BigDB.Put("config", "servers", new DatabaseObject().Set("maxPlayersPerServer", 2));
        AddShipRoom("app;other;0", "other", 0);
        AddShipRoom("app;ship;0", "ship", 2);
        AddShipRoom("app;ship;1", "ship", 1);
        MultiplayerRoomManager.GetInstance().ClearCachedRoomId();

        // The other ship's room and the full room 0 are passed over, and room 1 is chosen.
        Assert.Equal("app;ship;1", FindRoom());
        Multiplayer.lobby[2].OnlineUsers = 2;
        // Room 1 is now full, yet the cached id is still returned.
        Assert.Equal("app;ship;1", FindRoom());
        MultiplayerRoomManager.GetInstance().ClearCachedRoomId();
        // With every room of the ship full, a new id with the next index is given.
        Assert.Equal("app;ship;2", FindRoom());

        // A failed listing answers no room and keeps none.
        MultiplayerRoomManager.GetInstance().ClearCachedRoomId();
        Multiplayer.listError = new PlayerIOError();
        Assert.Null(FindRoom());
        Multiplayer.listError = null;
        // After the listing error clears, the lookup works again.
        Assert.Equal("app;ship;2", FindRoom());
    }

    [Fact]
    public void ServiceConnectionSendsWithARequestIdAndDispatchesAReplyOnce()
    {
        new TestGame();
        List<Message> sent = new List<Message>();
        Multiplayer.roomHandler = (room, message) => sent.Add(message);
        MultiplayerConnection connection = null;
        Connection serviceRoom = null;
        ConnectionManager.GetInstance().RunWithServiceRoom((room, client) =>
        {
            serviceRoom = room;
            connection = new MultiplayerConnection(room, client);
            room.AddOnMessage(connection.DispatchMessage);
        }, e => { });
        List<Exception> failures = new List<Exception>();
        int replies = 0;

        connection.Send(Message.Create("ping"), failures.Add);
        // The first field of a sent message is an int request id.
        Assert.IsType<int>(sent[0][0]);
        // The given reply type is registered before the hidden extra key stops RegisterHandlers.
        Assert.Contains("StringDecryptor.GetString", Assert.ThrowsAny<Exception>(() => connection.RegisterHandlers(new[] { "ping" }, (s, m) => replies++)).StackTrace);
        serviceRoom.Reply(Message.Create("ping"));
        serviceRoom.Reply(Message.Create("ping"));
        // The second identical reply is not dispatched.
        Assert.Equal(1, replies);

        serviceRoom.Disconnect();
        // Disconnecting fails the pending send with ConnectionClosedException, and sends after
        // that throw it.
        Assert.IsType<ConnectionClosedException>(Assert.Single(failures));
        Assert.Throws<ConnectionClosedException>(() => connection.Send(Message.Create("ping"), failures.Add));
    }
}
