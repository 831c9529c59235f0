/*
 * Serializes a resource record whose fixed-size fields come first and whose only string,
 * ResourceLabel, comes last, so every field before the label has a fixed position. _decode reads
 * in exactly the _encode sequence.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

#region ResourceSyncMessage
public class ResourceSyncMessage : CDSMessageBody
{
	public ushort ResourceKind =200;
	public uint ResourceVersion =166;
	public ulong ResourceOwnerId =9;
	public ulong ResourceTargetId =29;
	public int ResourceAmount =193;
	public short ResourceSlot =231;
	public ushort ResourceFlags =219;
	public long ResourceStartTime =180;
	public long ResourceEndTime =45;
	public string ResourceLabel =string.Empty;
	
	public ResourceSyncMessage()
    {
        cmd = 1006;
        // Shares cmd 1006 with ChatRecordMessage; sCmd 2 separates the two.
        sCmd = 2;
    }
	
    protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
	{
	msg.WriteDate(ResourceKind);
	msg.WriteDate(ResourceVersion);
	// The ulong goes out as the signed long with the same eight bytes. On decode the same eight
	// bytes are read back as ulong.
	msg.WriteDate((long)ResourceOwnerId);
	msg.WriteDate((long)ResourceTargetId);
	msg.WriteDate(ResourceAmount);
	msg.WriteDate(ResourceSlot);
	msg.WriteDate(ResourceFlags);
	msg.WriteDate(ResourceStartTime);
	msg.WriteDate(ResourceEndTime);
	_writeString(msg,ResourceLabel);
	}

	protected override void _decode(CDSMessageData msg)
	{
	ResourceKind = msg.ReadUInt16();
	ResourceVersion = msg.ReadUInt32();
	ResourceOwnerId = msg.ReadUInt64();
	ResourceTargetId = msg.ReadUInt64();
	ResourceAmount = msg.ReadInt32();
	// ResourceSlot is signed and ResourceFlags is unsigned, and each read matches its write type.
	// So a slot of -1 comes back as -1, and flags of 65535 come back as 65535.
	ResourceSlot = msg.ReadInt16();
	ResourceFlags = msg.ReadUInt16();
	ResourceStartTime = msg.ReadInt64();
	ResourceEndTime = msg.ReadInt64();
	ResourceLabel = _readString(msg);
	}
}
#endregion ResourceSyncMessage..cs
