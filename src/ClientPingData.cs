/*
 * Carries the ping as one four-byte Int32: Serialize writes it, and Deserialize reads it back.
 */
using System.IO;

/// <summary>
/// The client's ping to the server, in milliseconds.
/// </summary>
internal sealed class ClientPingData : NetworkMessage
{
    public int ping;

    public ClientPingData(int ping)
    {
        this.ping = ping;
    }

    public ClientPingData(byte[] data) : base(data)
    {
    }

    public override byte[] Serialize()
    {
        using (MemoryStream stream = new MemoryStream())
        using (BinaryWriter writer = new BinaryWriter(stream))
        {
            writer.Write(ping);
            return stream.ToArray();
        }
    }

    public override void Deserialize(byte[] data)
    {
        // Bytes after the first four are ignored, and fewer than four throw EndOfStreamException.
        using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
            ping = reader.ReadInt32();
    }
}
