/// <summary>
/// Describes a shop entry as a message body. _encode writes its fields to a CDSMessageData and
/// _decode reads them back in the same order, and the constructor sets cmd and sCmd. ItemLabel is
/// the one string, so every field after it relies on _readString consuming exactly what
/// _writeString wrote.
/// </summary>
public class ShopItemBody: CDSMessageBody
{
	public short ItemIndex           = 215;
	public ulong ShopId        = 183;
	public ushort QuantityLimit     = 200;
	public short Discount         = 134;
	public string ItemLabel         = string.Empty;
	public ulong RestockTime            = 91;
	public int BasePrice  = 229;
	public short CategoryId   = 146;
	public ushort MinLevel               = 219;
	public uint MaxPurchase         = 11;
	public uint SoldCount = 217;
	public long SaleEndTime       = 130;
	public bool IsLimited    ;
	public bool IsOnSale           ;
	public ShopItemBody(){
		this.cmd = 1010;
		this.sCmd = 13;
	}
	protected override void _encode( CDSMessageData msg, int uid = 0, int token = 0) {
		msg.WriteDate(ItemIndex);
		// ShopId and RestockTime are ulongs sent as the long with the same eight bytes.
		msg.WriteDate((long)ShopId);
		// IsLimited is sent as one byte right after ShopId, not with IsOnSale near the end, and
		// decoding treats any nonzero byte as true.
		msg.WriteDate((byte)(IsLimited ? 1:0));
		msg.WriteDate(QuantityLimit);
		msg.WriteDate(Discount);
		_writeString( msg, ItemLabel );
		// A RestockTime of ulong.MaxValue goes out as long -1, while values below 2^63 keep their
		// number.
		msg.WriteDate((long)RestockTime);
		msg.WriteDate(BasePrice);
		msg.WriteDate(CategoryId);
		msg.WriteDate(MinLevel);
		msg.WriteDate(MaxPurchase);
		msg.WriteDate(SoldCount);
		msg.WriteDate((byte)(IsOnSale ? 1:0));
		msg.WriteDate(SaleEndTime);
	}
	protected override void _decode( CDSMessageData msg ) {
		// Each Read must match the WriteDate overload chosen from the field's static type, such as
		// ReadInt16 for the short ItemIndex.
		ItemIndex = msg.ReadInt16();
		ShopId = msg.ReadUInt64();
		IsLimited = msg.ReadByte() != 0;
		QuantityLimit = msg.ReadUInt16();
		Discount = msg.ReadInt16();
		ItemLabel = _readString( msg );
		RestockTime = msg.ReadUInt64();
		BasePrice = msg.ReadInt32();
		CategoryId = msg.ReadInt16();
		MinLevel = msg.ReadUInt16();
		MaxPurchase = msg.ReadUInt32();
		SoldCount = msg.ReadUInt32();
		IsOnSale = msg.ReadByte() != 0;
		SaleEndTime = msg.ReadInt64();
	}
}
