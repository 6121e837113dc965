/*
 * Network message carrying one float, written and read as the four bytes BinaryWriter produces for
 * a single-precision value.
 */
using System.IO;

internal sealed class FloatParameter : NetworkMessage
{
  public float Value;

  public FloatParameter(byte[] data)
    : base(data)
  {
  }

  public FloatParameter(float value)
  {
    this.Value = value;
  }

  public override byte[] Serialize()
  {
    using (MemoryStream memoryStream = new MemoryStream())
    using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
    {
      binaryWriter.Write(this.Value);
      return memoryStream.ToArray();
    }
  }

  public override void Deserialize(byte[] rawData)
  {
    using (MemoryStream memoryStream = new MemoryStream(rawData))
    using (BinaryReader binaryReader = new BinaryReader(memoryStream))
    {
      // Reads only the first four bytes; an array shorter than four bytes makes ReadSingle throw
      // EndOfStreamException.
      this.Value = binaryReader.ReadSingle();
    }
  }
}
