/*
 * Wraps a single int as a network message, written as four little-endian bytes and read back from
 * the start of the data.
 */
using System.IO;

/// <summary>
/// One int as a payload.
/// </summary>
internal sealed class IntValueSerializable : NetworkMessage
{
    public int value;

    public IntValueSerializable(int value)
    {
        this.value = value;
    }

    public IntValueSerializable(byte[] data) : base(data)
    {
    }

    public override byte[] Serialize()
    {
        using (MemoryStream stream = new MemoryStream())
        using (BinaryWriter writer = new BinaryWriter(stream))
        {
            writer.Write(value);
            return stream.ToArray();
        }
    }

    public override void Deserialize(byte[] data)
    {
        // Only the first four bytes are read; fewer than four throw an end-of-stream error.
        using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
            value = reader.ReadInt32();
    }
}
