/// <summary>
/// Moves seventeen fields for the message with cmd 1003 and sCmd 12 between the object and a
/// CDSMessageData, and _decode reads them in the exact order _encode writes them. Three strings are
/// interleaved with the numeric fields and pass through _writeString and _readString. IsEnabled
/// travels as one byte in the middle of the sequence.
/// </summary>
public class TextRecordMessage : CDSMessageBody
{ 
	public bool	IsEnabled;
	public uint	Amount = 149;
	public ushort	boatStyleType = 14;
	public string	boatStyleName = string.Empty;
	public uint	Total = 186;
	public uint	Cost = 104;
	public uint	Bonus = 95;
	public string	sellerName = string.Empty;
	public uint	Step = 53;
	public uint	Rate = 55;
	public ulong	ashetktypeId = 237;
	public int	isRentMoneyType = 243;
	public int	rentPrie = 101;
	public long	Balance = 126;
	public ushort	boatPriceType = 62;
	public ushort	Phase = 32;
	public string	Details = string.Empty;
	public TextRecordMessage()
	{
		cmd = 1003;
		sCmd = 12;
		}

	protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
	{
		msg.WriteDate(Amount);
		msg.WriteDate(boatStyleType);
		_writeString(msg, boatStyleName);
		msg.WriteDate(Total);
		msg.WriteDate(Cost);
		msg.WriteDate(Bonus);
		// IsEnabled is declared first but is written here, after Bonus, as 1 or 0; any nonzero
		// byte reads back as true.
		msg.WriteDate((byte)(IsEnabled ? 1 : 0));
		_writeString(msg, sellerName);
		msg.WriteDate(Step);
		msg.WriteDate(Rate);
		// ashetktypeId goes on the wire as the signed 64-bit value with the same eight bytes.
		msg.WriteDate((long)ashetktypeId);
		msg.WriteDate(isRentMoneyType);
		msg.WriteDate(rentPrie);
		msg.WriteDate(Balance);
		msg.WriteDate(boatPriceType);
		msg.WriteDate(Phase);
		_writeString(msg, Details);
	}
	protected override void _decode(CDSMessageData msg)
	{
		Amount = msg.ReadUInt32();
		boatStyleType = msg.ReadUInt16();
		boatStyleName = _readString(msg);
		Total = msg.ReadUInt32();
		Cost = msg.ReadUInt32();
		Bonus = msg.ReadUInt32();
		IsEnabled = msg.ReadByte()==0?false:true;
		sellerName = _readString(msg);
		Step = msg.ReadUInt32();
		Rate = msg.ReadUInt32();
		// Reading UInt64 undoes the signed write, so a stored -1 comes back as
		// 18446744073709551615.
		ashetktypeId = msg.ReadUInt64();
		isRentMoneyType = msg.ReadInt32();
		rentPrie = msg.ReadInt32();
		Balance = msg.ReadInt64();
		boatPriceType = msg.ReadUInt16();
		Phase = msg.ReadUInt16();
		Details = _readString(msg);
	}

}
