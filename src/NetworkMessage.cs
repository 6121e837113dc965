/// <summary>
/// A payload sent over the network: it writes itself to bytes and reads itself back from them.
/// </summary>
internal abstract class NetworkMessage
{
    protected NetworkMessage()
    {
    }

    protected NetworkMessage(byte[] data)
    {
        Deserialize(data);
    }

    public abstract byte[] Serialize();

    public abstract void Deserialize(byte[] data);
}
