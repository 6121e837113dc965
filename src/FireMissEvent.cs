/*
 * Carries one missed shot as a network message. The six-argument constructor fills the fields for
 * sending, and Serialize writes them to bytes in a fixed order. Deserialize reads them back in
 * that same order into the fields, and the byte-array constructor hands received data to the base
 * class.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// A shot that missed: the target, the weapon's grid position, the aim point, the overheat state,
/// whether the target was hit anyway, and the shot's time.
/// </summary>
internal sealed class FireMissEvent : NetworkMessage
{
    public int target;
    public Byte3 gridPosition;
    public Vector3 aimPoint;
    public bool isWeaponOverheated;
    public bool hitTargetInflicted;
    public float time;

    public FireMissEvent(int target, Byte3 gridPosition, Vector3 aimPoint, bool isWeaponOverheated, bool hitTargetInflicted, float time)
    {
        this.target = target;
        this.gridPosition = gridPosition;
        this.aimPoint = aimPoint;
        this.isWeaponOverheated = isWeaponOverheated;
        this.hitTargetInflicted = hitTargetInflicted;
        this.time = time;
    }

    public FireMissEvent(byte[] data) : base(data)
    {
    }

    public override byte[] Serialize()
    {
        using (MemoryStream stream = new MemoryStream())
        using (BinaryWriter writer = new BinaryWriter(stream))
        {
            // The field order here must match Deserialize exactly. Written by BinaryWriter, the
            // int and the float take four bytes each and each bool takes one.
            writer.Write(target);
            PayloadIO.Write(writer, gridPosition);
            PayloadIO.Write(writer, aimPoint);
            writer.Write(isWeaponOverheated);
            writer.Write(hitTargetInflicted);
            writer.Write(time);
            // ToArray copies the stream's contents out before the using blocks dispose the writer
            // and the stream.
            return stream.ToArray();
        }
    }

    public override void Deserialize(byte[] data)
    {
        // If the data is shorter than the layout Serialize wrote, a read throws
        // EndOfStreamException.
        using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
        {
            target = reader.ReadInt32();
            gridPosition = PayloadIO.ReadByte3(reader);
            aimPoint = PayloadIO.ReadVector3(reader);
            isWeaponOverheated = reader.ReadBoolean();
            hitTargetInflicted = reader.ReadBoolean();
            time = reader.ReadSingle();
        }
    }
}
