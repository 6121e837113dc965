/*
 * A spawn message carrying a position, a rotation and a player id, turned into bytes by Serialize
 * and back by Deserialize. Both use the same order: three position floats, then the rotation's x,
 * y, z and w, then the player id as a 32-bit int, for 32 bytes in all.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// Where a player spawns: the pose of a free spawn point, and the player's id.
/// </summary>
internal sealed class SpawnRequest : NetworkMessage
{
    public Vector3 position;
    public Quaternion rotation;
    public int playerId;

    public SpawnRequest(Vector3 position, Quaternion rotation, int playerId)
    {
        this.position = position;
        this.rotation = rotation;
        this.playerId = playerId;
    }

    public SpawnRequest(byte[] data) : base(data)
    {
    }

    public override byte[] Serialize()
    {
        using (MemoryStream stream = new MemoryStream())
        using (BinaryWriter writer = new BinaryWriter(stream))
        {
            writer.Write(position.x);
            writer.Write(position.y);
            writer.Write(position.z);
            writer.Write(rotation.x);
            writer.Write(rotation.y);
            writer.Write(rotation.z);
            writer.Write(rotation.w);
            writer.Write(playerId);
            return stream.ToArray();
        }
    }

    /// <summary>
    /// Reads fields in the order Serialize writes them, little-endian; data shorter than 32 bytes
    /// makes BinaryReader throw EndOfStreamException.
    /// </summary>
    public override void Deserialize(byte[] data)
    {
        using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
        {
            position = new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
            rotation = new Quaternion(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
            playerId = reader.ReadInt32();
        }
    }
}
