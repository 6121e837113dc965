using UnityEngine;

/// <summary>
/// A payload addressed to a network view: it writes itself to bytes and reads itself back from them.
/// </summary>
internal abstract class NetworkViewMessage
{
    public NetworkViewID NetworkViewId;

    protected NetworkViewMessage()
    {
    }

    protected NetworkViewMessage(byte[] data)
    {
        FromBytes(data);
    }

    public abstract byte[] ToBytes();

    public abstract void FromBytes(byte[] data);
}
