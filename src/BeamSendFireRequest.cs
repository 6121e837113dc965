/*
 * Turns a beam fire event into a flat byte payload and back. The field constructor fills every
 * value for sending. Serialize writes the values in a fixed order through BinaryWriter and
 * PayloadIO, and Deserialize reads them back in the same order, so the two methods must change
 * together.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// A nano beam's fire event with no damage: the firing machine and weapon cube, the hit point, what the beam
/// hit, whether it starts or stops, and its time.
/// </summary>
internal sealed class BeamSendFireRequest : NetworkMessage
{
    public int machineId;
    public Byte3 weaponPosition;
    public Vector3 hitPoint;
    public bool raycastHit;
    public bool hittingSelf;
    public bool hittingAlly;
    public bool hittingCube;
    public bool isStart;
    public bool isStop;
    public float time;

    public BeamSendFireRequest(int machineId, Byte3 weaponPosition, Vector3 hitPoint, bool raycastHit, bool hittingSelf, bool hittingAlly,
        bool hittingCube, bool isStart, bool isStop, float time)
    {
        this.machineId = machineId;
        this.weaponPosition = weaponPosition;
        this.hitPoint = hitPoint;
        this.raycastHit = raycastHit;
        this.hittingSelf = hittingSelf;
        this.hittingAlly = hittingAlly;
        this.hittingCube = hittingCube;
        this.isStart = isStart;
        this.isStop = isStop;
        this.time = time;
    }

    /// <summary>
    /// Sets no fields itself and leaves reading the payload to the base constructor and
    /// Deserialize.
    /// </summary>
    public BeamSendFireRequest(byte[] data) : base(data)
    {
    }

    public override byte[] Serialize()
    {
        using (MemoryStream stream = new MemoryStream())
        using (BinaryWriter writer = new BinaryWriter(stream))
        {
            // Payload layout: Int32 machine id, Byte3 weapon cube, Vector3 hit point, six one-byte
            // booleans, then a Single time. Any change in order here misreads every later field on
            // the other side.
            writer.Write(machineId);
            PayloadIO.Write(writer, weaponPosition);
            PayloadIO.Write(writer, hitPoint);
            writer.Write(raycastHit);
            writer.Write(hittingSelf);
            writer.Write(hittingAlly);
            writer.Write(hittingCube);
            writer.Write(isStart);
            writer.Write(isStop);
            writer.Write(time);
            // ToArray copies the written bytes before the using blocks dispose the writer and
            // stream.
            return stream.ToArray();
        }
    }

    public override void Deserialize(byte[] data)
    {
        // Reading past the end of short data throws EndOfStreamException.
        using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
        {
            machineId = reader.ReadInt32();
            weaponPosition = PayloadIO.ReadByte3(reader);
            hitPoint = PayloadIO.ReadVector3(reader);
            raycastHit = reader.ReadBoolean();
            hittingSelf = reader.ReadBoolean();
            hittingAlly = reader.ReadBoolean();
            hittingCube = reader.ReadBoolean();
            isStart = reader.ReadBoolean();
            isStop = reader.ReadBoolean();
            time = reader.ReadSingle();
        }
    }
}
