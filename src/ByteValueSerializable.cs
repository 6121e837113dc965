/*
 * Carries one integer over the network as a single byte. Serialize writes only the value's low
 * eight bits and Deserialize reads one byte back, so only values 0..255 survive a round trip.
 */
using System.IO;

internal sealed class ByteValueSerializable : NetworkMessage
{
    public int value;

    public ByteValueSerializable(byte[] data) : base(data)
    {
    }

    public ByteValueSerializable(int value)
    {
        this.value = value;
    }

    public override byte[] Serialize()
    {
        using (MemoryStream stream = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                // The cast keeps only the low byte; for example 300 is written as 44.
                writer.Write((byte)value);
                return stream.ToArray();
            }
        }
    }

    public override void Deserialize(byte[] data)
    {
        using (MemoryStream stream = new MemoryStream(data))
        {
            using (BinaryReader reader = new BinaryReader(stream))
            {
                value = reader.ReadByte();
            }
        }
    }
}
