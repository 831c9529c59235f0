/*
 * Serializes one item-use record to and from CDSMessageData, with _decode mirroring the write
 * sequence of _encode field for field. UsedItemNote is the only variable-length field.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

#region ItemUseMessage
public class ItemUseMessage : CDSMessageBody
{
	public ulong UsedItemId =222;
	public bool IsConsumed;
	public ushort UsedItemKind =207;
	public bool IsRepeated;
	public ushort UsedItemSlot =104;
	public ulong UsedItemSerial =127;
	public string UsedItemNote =string.Empty;
	public uint UseCount =30;
	public ushort UseCooldown =170;
	public long UseStartTime =52;
	public long UseEndTime =78;
	public ushort UseTargetKind =224;
	public long UseRecordTime =158;
	public short UseEffectLevel =95;
	
	public ItemUseMessage()
    {
        // Shares cmd 1002 with AccountDetailMessage and RoomStateMessage3; sCmd 12 is what
        // differs.
        cmd = 1002;
        sCmd = 12;
    }
	
    protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
	{
	// Ids go out as the long with the same eight bytes. The decoder reads the eight bytes back as
	// ulong.
	msg.WriteDate((long)UsedItemId);
	// UsedItemKind is written before IsConsumed, the reverse of their declaration order, and
	// _decode reads them in that same reversed order.
	msg.WriteDate(UsedItemKind);
	msg.WriteDate(IsConsumed?(byte)1:(byte)0);
	msg.WriteDate(UsedItemSlot);
	msg.WriteDate((long)UsedItemSerial);
	_writeString(msg,UsedItemNote);
	msg.WriteDate(IsRepeated?(byte)1:(byte)0);
	msg.WriteDate(UseCount);
	msg.WriteDate(UseCooldown);
	msg.WriteDate(UseStartTime);
	msg.WriteDate(UseEndTime);
	msg.WriteDate(UseTargetKind);
	msg.WriteDate(UseRecordTime);
	msg.WriteDate(UseEffectLevel);
	}

	protected override void _decode(CDSMessageData msg)
	{
	UsedItemId = msg.ReadUInt64();
	UsedItemKind = msg.ReadUInt16();
	IsConsumed = msg.ReadByte()==0?false:true;
	UsedItemSlot = msg.ReadUInt16();
	UsedItemSerial = msg.ReadUInt64();
	UsedItemNote = _readString(msg);
	IsRepeated = msg.ReadByte()==0?false:true;
	// UseCount is read as uint to match its uint write, while the fields around it use ReadUInt16
	// to match their ushort writes.
	UseCount = msg.ReadUInt32();
	UseCooldown = msg.ReadUInt16();
	UseStartTime = msg.ReadInt64();
	UseEndTime = msg.ReadInt64();
	UseTargetKind = msg.ReadUInt16();
	UseRecordTime = msg.ReadInt64();
	UseEffectLevel = msg.ReadInt16();
	}
}
#endregion ItemUseMessage..cs
