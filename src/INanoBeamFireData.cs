/*
 * Carries one nano beam hit as a network message: the first constructor copies the hit's values
 * and target lists, Serialize writes every field to bytes in one fixed order, and Deserialize
 * reads them back in that same order. WriteTargets and ReadTargets handle each target list as a
 * count followed by that many records. Adding or reordering a field means changing both methods
 * together, or the reader takes the wrong bytes for every later field.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// A nano beam's hit: where it fired from and hit, the target machine and cube, whether it heals,
/// whether the beam stopped, the firing machine and weapon cube, its damage and heal targets and the hit time.
/// </summary>
internal sealed class INanoBeamFireData : NetworkMessage
{
    public Vector3 firingOrigin;
    public Vector3 hitPoint;
    public Byte3 hitCubePosition;
    public int targetMachineId;
    public bool isHealing;
    public bool isStop;
    public Vector3 localHitOffset;
    public int machineId;
    public Byte3 weaponPosition;
    public List<TargetInfo> damageTargets = new List<TargetInfo>();
    public List<TargetInfo> healTargets = new List<TargetInfo>();
    public float hitTime;

    public INanoBeamFireData(Vector3 firingOrigin, Vector3 hitPoint, Byte3 hitCubePosition, int targetMachineId, bool isHealing, bool isStop,
        Vector3 localHitOffset, int machineId, Byte3 weaponPosition, List<TargetInfo> damageTargets, List<TargetInfo> healTargets, float hitTime)
    {
        this.firingOrigin = firingOrigin;
        this.hitPoint = hitPoint;
        this.hitCubePosition = hitCubePosition;
        this.targetMachineId = targetMachineId;
        this.isHealing = isHealing;
        this.isStop = isStop;
        this.localHitOffset = localHitOffset;
        this.machineId = machineId;
        this.weaponPosition = weaponPosition;
        // The lists are copied into this message's own lists, so later changes to the caller's
        // lists do not reach it; a null list throws here.
        this.damageTargets.AddRange(damageTargets);
        this.healTargets.AddRange(healTargets);
        this.hitTime = hitTime;
    }

    public INanoBeamFireData(byte[] data) : base(data)
    {
    }

    public override byte[] Serialize()
    {
        using (MemoryStream stream = new MemoryStream())
        using (BinaryWriter writer = new BinaryWriter(stream))
        {
            PayloadIO.Write(writer, firingOrigin);
            PayloadIO.Write(writer, hitPoint);
            PayloadIO.Write(writer, hitCubePosition);
            // BinaryWriter writes each int as four little-endian bytes and each bool as one byte.
            writer.Write(targetMachineId);
            writer.Write(isHealing);
            writer.Write(isStop);
            PayloadIO.Write(writer, localHitOffset);
            writer.Write(machineId);
            PayloadIO.Write(writer, weaponPosition);
            WriteTargets(writer, damageTargets);
            WriteTargets(writer, healTargets);
            // The hit time goes last, after both variable-length target lists, so a reader only
            // reaches it by reading those lists first.
            writer.Write(hitTime);
            return stream.ToArray();
        }
    }

    public override void Deserialize(byte[] data)
    {
        using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
        {
            firingOrigin = PayloadIO.ReadVector3(reader);
            hitPoint = PayloadIO.ReadVector3(reader);
            hitCubePosition = PayloadIO.ReadByte3(reader);
            targetMachineId = reader.ReadInt32();
            isHealing = reader.ReadBoolean();
            isStop = reader.ReadBoolean();
            localHitOffset = PayloadIO.ReadVector3(reader);
            machineId = reader.ReadInt32();
            weaponPosition = PayloadIO.ReadByte3(reader);
            // New lists replace the field lists rather than adding to them.
            damageTargets = ReadTargets(reader);
            healTargets = ReadTargets(reader);
            hitTime = reader.ReadSingle();
        }
    }

    static void WriteTargets(BinaryWriter writer, List<TargetInfo> targets)
    {
        // The count comes first so the reader knows how many records follow; an empty list writes
        // only a zero.
        writer.Write(targets.Count);
        foreach (TargetInfo target in targets)
        {
            writer.Write(target.index);
            PayloadIO.Write(writer, target.position);
            writer.Write(target.retryCount);
            writer.Write(target.isLocked);
            writer.Write(target.damage);
        }
    }

    static List<TargetInfo> ReadTargets(BinaryReader reader)
    {
        List<TargetInfo> targets = new List<TargetInfo>();
        // A count of 2 runs the loop twice, reading two records of index, position, retry count,
        // lock flag and damage; a count of zero or less gives an empty list.
        for (int count = reader.ReadInt32(); count > 0; count--)
        {
            TargetInfo target = new TargetInfo();
            target.index = reader.ReadInt32();
            target.position = PayloadIO.ReadByte3(reader);
            target.retryCount = reader.ReadInt32();
            target.isLocked = reader.ReadBoolean();
            target.damage = reader.ReadInt32();
            targets.Add(target);
        }
        return targets;
    }
}
