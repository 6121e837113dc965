/*
 * Helpers that write and read Vector3 and Byte3 values with a BinaryWriter and BinaryReader,
 * component by component in x, y, z order.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// Writes and reads the vectors and grid positions of payloads.
/// </summary>
internal static class PayloadIO
{
    public static void Write(BinaryWriter writer, Vector3 value)
    {
        writer.Write(value.x);
        writer.Write(value.y);
        writer.Write(value.z);
    }

    public static void Write(BinaryWriter writer, Byte3 value)
    {
        writer.Write(value.x);
        writer.Write(value.y);
        writer.Write(value.z);
    }

    /// <summary>
    /// Reads three floats, 12 bytes, in the order Write stored them; a different order would swap
    /// axes.
    /// </summary>
    public static Vector3 ReadVector3(BinaryReader reader)
    {
        return new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
    }

    public static Byte3 ReadByte3(BinaryReader reader)
    {
        return new Byte3(reader.ReadByte(), reader.ReadByte(), reader.ReadByte());
    }
}
