/*
 * Sends two payloads through EventSender and rebuilds them from the bytes the room connection
 * received.
 */
using System.Collections.Generic;
using PlayerIOClient;
using Xunit;

public class NetworkPayloadTests
{
    [Fact]
    public void PayloadsSentToTheRoomComeBackFromTheirBytes()
    {
        TestGame game = new TestGame();
        List<Message> sent = new List<Message>();
        Mothership.Serverside.SessionManager.GetInstance().SetRoomConnection(new Connection((connection, message) => sent.Add(message)));
        EventSender sender = game.Get<EventSender>();
        sender.SendEvent(NetworkEvents.NetworkEvent.FreeSpawnPoint, new PlacementData(7, new Byte3(1, 2, 3), SpawnTypes.SpawnMode.InterruptMiss));
        // 300 does not fit in a byte and comes back as 44, which is 300 − 256.
        sender.SendEvent(NetworkEvents.NetworkEvent.FreeSpawnPoint, new ByteValueSerializable(300));

        byte[] placementBytes = sent[0].GetByteArray(0);
        PlacementData placement = new PlacementData(placementBytes);
        // The placement, with its type id, grid position and spawn mode, fits in five bytes.
        Assert.Equal(5, placementBytes.Length);
        Assert.Equal(7, placement.typeId);
        Assert.Equal(new Byte3(1, 2, 3), placement.position);
        Assert.Equal(SpawnTypes.SpawnMode.InterruptMiss, placement.orientation);
        Assert.Equal(44, new ByteValueSerializable(sent[1].GetByteArray(0)).value);
    }
}
