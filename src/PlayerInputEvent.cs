/*
 * Packs a player's id, movement and pulse input into 16 bytes and rebuilds them; Deserialize must
 * read the fields in the order Serialize writes them.
 */
using System.IO;

/// <summary>
/// A player's input, as sent: the player's id, movement and pulse.
/// </summary>
internal sealed class PlayerInputEvent : NetworkMessage
{
    public int playerId;
    public MovementInput movement;
    public PulseInput pulse;

    public PlayerInputEvent(int playerId, MovementInput movement, PulseInput pulse)
    {
        this.playerId = playerId;
        this.movement = movement;
        this.pulse = pulse;
    }

    public override byte[] Serialize()
    {
        using (MemoryStream stream = new MemoryStream())
        using (BinaryWriter writer = new BinaryWriter(stream))
        {
            // Layout: a 4-byte int id, two 4-byte floats for the axes, then four 1-byte booleans
            // for up, down, light and pulse.
            writer.Write(playerId);
            writer.Write(movement.horizontalAxis);
            writer.Write(movement.forwardAxis);
            writer.Write(movement.moveUpwards);
            writer.Write(movement.moveDown);
            writer.Write(movement.toggleLight);
            writer.Write(pulse.pulseAR);
            return stream.ToArray();
        }
    }

    public override void Deserialize(byte[] data)
    {
        using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
        {
            playerId = reader.ReadInt32();
            // Arguments are evaluated left to right, so the reads follow the written order; new
            // input objects replace the old ones.
            movement = new MovementInput(reader.ReadSingle(), reader.ReadSingle(), reader.ReadBoolean(), reader.ReadBoolean(), reader.ReadBoolean());
            pulse = new PulseInput(reader.ReadBoolean());
        }
    }
}
