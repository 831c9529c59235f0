/// <summary>
/// Carries one item record as a message body. The constructor sets the cmd and sCmd codes, _encode
/// writes the fields to a CDSMessageData in a fixed sequence, and _decode reads them back in that
/// same sequence. The wire order comes from these two methods and not from the field declarations,
/// so IsLocked and IsEquipped follow SlotIndex directly.
/// </summary>
public class ItemTransferBody: CDSMessageBody
{
	public short SlotIndex     = 39;
	public ulong       ItemUid          = 190;
	public string  ItemName       = string.Empty;
	public ulong       OwnerUid    = 217;
	public ushort   ItemTypeId      = 212;
	public int          ItemCount = 79;
	public short        Durability    = 139;
	public ushort       EnhanceLevel    = 162;
	public ulong       SourceUid       = 242;
	public int          RemainingUses     = 208;
	public string  ItemNote    = string.Empty;
	public uint         ItemFlags      = 98;
	public bool     IsLocked;
	public bool    IsEquipped;
	public bool    IsStackable;
	public bool    IsBound;
	public bool    IsNew;
	public ItemTransferBody(){
		this.cmd = 1004;
		this.sCmd = 6;
	}
	protected override void _encode( CDSMessageData msg, int uid = 0, int token = 0) {
		// WriteDate picks its overload from each argument's static type, so changing the type of a
		// field such as SlotIndex also means changing its matching Read call in _decode.
		msg.WriteDate(SlotIndex);
		// Each bool goes out as one byte, 1 for true or 0 for false.
		msg.WriteDate((byte)(IsLocked ? 1:0));
		msg.WriteDate((byte)(IsEquipped ? 1:0));
		// ItemUid, OwnerUid and SourceUid go out as the long with the same eight bytes.
		msg.WriteDate((long)ItemUid);
		// ItemName and ItemNote have variable length, so each field after them relies on
		// _readString consuming exactly what _writeString wrote.
		_writeString( msg, ItemName );
		msg.WriteDate((long)OwnerUid);
		msg.WriteDate(ItemTypeId);
		msg.WriteDate(ItemCount);
		msg.WriteDate((byte)(IsStackable ? 1:0));
		msg.WriteDate(Durability);
		msg.WriteDate(EnhanceLevel);
		msg.WriteDate((long)SourceUid);
		msg.WriteDate(RemainingUses);
		msg.WriteDate((byte)(IsBound ? 1:0));
		msg.WriteDate((byte)(IsNew ? 1:0));
		_writeString(msg, ItemNote);
		msg.WriteDate(ItemFlags);
	}
	protected override void _decode( CDSMessageData msg ) {
		SlotIndex = msg.ReadInt16();
		// Any nonzero byte counts as true, so a byte of 2 decodes the same as 1.
		IsLocked = msg.ReadByte() != 0;
		IsEquipped = msg.ReadByte() != 0;
		ItemUid = msg.ReadUInt64();
		ItemName = _readString( msg );
		OwnerUid = msg.ReadUInt64();
		ItemTypeId = msg.ReadUInt16();
		ItemCount = msg.ReadInt32();
		IsStackable = msg.ReadByte() != 0;
		Durability = msg.ReadInt16();
		EnhanceLevel = msg.ReadUInt16();
		SourceUid = msg.ReadUInt64();
		RemainingUses = msg.ReadInt32();
		IsBound = msg.ReadByte() != 0;
		IsNew = msg.ReadByte() != 0;
		ItemNote = _readString(msg);
		ItemFlags = msg.ReadUInt32();
	}
}
