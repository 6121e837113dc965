/*
 * Carries a team base's capture state as a network message: the team id as a 32-bit int, then
 * progress and total as 32-bit floats, twelve bytes in all. Serialize writes them in that order,
 * and Deserialize reads them back in the same order.
 */
using System.IO;

/// <summary>
/// A team base's capture state: the team, its progress and the progress that completes it.
/// </summary>
internal sealed class CaptureSnapshot : NetworkMessage
{
    public int teamId;
    public float progress;
    public float total;

    public CaptureSnapshot(int teamId, float progress, float total)
    {
        this.teamId = teamId;
        this.progress = progress;
        this.total = total;
    }

    public CaptureSnapshot(byte[] data) : base(data)
    {
    }

    /// <summary>The snapshot's bytes, as sent.</summary>
    public byte[] data { get { return Serialize(); } }

    public override byte[] Serialize()
    {
        using (MemoryStream stream = new MemoryStream())
        using (BinaryWriter writer = new BinaryWriter(stream))
        {
            // The order of these writes must match the reads in Deserialize.
            writer.Write(teamId);
            writer.Write(progress);
            writer.Write(total);
            return stream.ToArray();
        }
    }

    public override void Deserialize(byte[] data)
    {
        // A payload under twelve bytes throws EndOfStreamException, and bytes past the twelfth are
        // ignored.
        using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
        {
            teamId = reader.ReadInt32();
            progress = reader.ReadSingle();
            total = reader.ReadSingle();
        }
    }
}
