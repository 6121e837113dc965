/*
 * Network message for a single cube placement, made of a type id, a grid position and a spawn
 * orientation. These fields are written and read as a fixed sequence with BinaryWriter and
 * BinaryReader.
 */
using System.IO;

internal sealed class PlacementData : NetworkMessage
{
    public int typeId;
    public Byte3 position;
    public SpawnTypes.SpawnMode orientation;

    public PlacementData(int typeId, Byte3 position, SpawnTypes.SpawnMode orientation)
    {
        this.typeId = typeId;
        this.position = position;
        this.orientation = orientation;
    }

    public PlacementData(byte[] data) : base(data)
    {
    }

    public override byte[] Serialize()
    {
        using (MemoryStream stream = new MemoryStream())
        using (BinaryWriter writer = new BinaryWriter(stream))
        {
            // Only the low 8 bits of typeId are written, so 300 arrives as 44; orientation is
            // narrowed to a byte the same way.
            writer.Write((byte)typeId);
            writer.Write(position.x);
            writer.Write(position.y);
            writer.Write(position.z);
            writer.Write((byte)orientation);
            return stream.ToArray();
        }
    }

    public override void Deserialize(byte[] data)
    {
        using (MemoryStream stream = new MemoryStream(data))
        using (BinaryReader reader = new BinaryReader(stream))
        {
            // The fields must be read in the same order that Serialize writes them.
            typeId = reader.ReadByte();
            position.x = reader.ReadByte();
            position.y = reader.ReadByte();
            position.z = reader.ReadByte();
            orientation = (SpawnTypes.SpawnMode)reader.ReadByte();
        }
    }
}
