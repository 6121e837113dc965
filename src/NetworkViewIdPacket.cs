/*
 * Message carrying a network view ID, built either from raw bytes through the base constructor or
 * directly from an ID.
 */
using UnityEngine;

internal sealed class NetworkViewIdPacket : NetworkViewMessage
{
	public NetworkViewIdPacket(byte[] data) : base(data)
	{
	}

	public NetworkViewIdPacket(NetworkViewID viewId)
	{
		this.NetworkViewId = viewId;
	}

	public override byte[] ToBytes()
	{
		return new byte[1];
	}

	public override void FromBytes(byte[] data)
	{
	}
}
