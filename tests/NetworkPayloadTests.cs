using UnityEngine;
using Xunit;

public class NetworkPayloadTests
{
    [Fact]
    public void PayloadsComeBackFromTheirBytes()
    {
        Assert.Equal(2.5f, new FloatParameter(new FloatParameter(2.5f).Serialize()).Value);
        Assert.Equal(44, new ByteValueSerializable(new ByteValueSerializable(300).Serialize()).value);

        byte[] placementBytes = new PlacementData(7, new Byte3(1, 2, 3), SpawnTypes.SpawnMode.InterruptMiss).Serialize();
        PlacementData placement = new PlacementData(placementBytes);
        Assert.Equal(5, placementBytes.Length);
        Assert.Equal(7, placement.typeId);
        Assert.Equal(new Byte3(1, 2, 3), placement.position);
        Assert.Equal(SpawnTypes.SpawnMode.InterruptMiss, placement.orientation);

        Assert.Equal(new byte[] { 0 }, new NetworkViewIdPacket(new NetworkViewID()).ToBytes());
    }
}
