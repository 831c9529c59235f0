/// <summary>
/// Encodes and decodes the message body with cmd 1014 and sCmd 3, which has twenty-four fields,
/// seven of them booleans and four of them strings. _encode writes each field to the CDSMessageData
/// in a fixed sequence that differs from the declaration order. _decode reads them back in that
/// same sequence, so the two methods must be edited together.
/// </summary>
public class FlagListMessage : CDSMessageBody
{ 
	public bool	IsLocked;
	public uint	Capacity = 182;
	public uint	Budget = 216;
	public bool	IsHidden;
	public ushort	Tier = 108;
	public ushort	Region = 79;
	public string	landName = string.Empty;
	public long	StartTime = 103;
	public long	EndTime = 155;
	public ushort	needInternalId = 239;
	public bool	IsReadOnly;
	public string	Label = string.Empty;
	public bool	IsVerified;
	public int	property = 1;
	public string	Notes = string.Empty;
	public bool	IsPremium;
	public int	buildLimit = 181;
	public long	Expiry = 84;
	public short	Sequence = 92;
	public int	productionType = 5;
	public int	level = 168;
	public string	Summary = string.Empty;
	public bool	IsBanned;
	public bool	isOpenForRent;
	public FlagListMessage()
	{
		cmd = 1014;
		sCmd = 3;
		}

	protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
	{
		msg.WriteDate(Capacity);
		msg.WriteDate(Budget);
		// Each boolean goes out as a byte of 1 or 0, and _decode maps any nonzero byte to true.
		// IsLocked is the first of them, written right after Budget.
		msg.WriteDate((byte)(IsLocked ? 1 : 0));
		msg.WriteDate(Tier);
		msg.WriteDate(Region);
		_writeString(msg, landName);
		// StartTime and EndTime are written independently, and no ordering between them is
		// enforced here.
		msg.WriteDate(StartTime);
		msg.WriteDate(EndTime);
		msg.WriteDate(needInternalId);
		msg.WriteDate((byte)(IsHidden ? 1 : 0));
		_writeString(msg, Label);
		msg.WriteDate((byte)(IsReadOnly ? 1 : 0));
		msg.WriteDate(property);
		_writeString(msg, Notes);
		msg.WriteDate((byte)(IsPremium ? 1 : 0));
		msg.WriteDate(buildLimit);
		msg.WriteDate(Expiry);
		msg.WriteDate(Sequence);
		msg.WriteDate(productionType);
		msg.WriteDate(level);
		_writeString(msg, Summary);
		// IsVerified is declared mid-list but written here, so the encoding ends with three flags:
		// IsVerified, IsBanned and isOpenForRent, in that order.
		msg.WriteDate((byte)(IsVerified ? 1 : 0));
		msg.WriteDate((byte)(IsBanned ? 1 : 0));
		msg.WriteDate((byte)(isOpenForRent ? 1 : 0));
	}
	protected override void _decode(CDSMessageData msg)
	{
		Capacity = msg.ReadUInt32();
		Budget = msg.ReadUInt32();
		IsLocked = msg.ReadByte()==0?false:true;
		Tier = msg.ReadUInt16();
		Region = msg.ReadUInt16();
		landName = _readString(msg);
		StartTime = msg.ReadInt64();
		EndTime = msg.ReadInt64();
		needInternalId = msg.ReadUInt16();
		IsHidden = msg.ReadByte()==0?false:true;
		Label = _readString(msg);
		IsReadOnly = msg.ReadByte()==0?false:true;
		property = msg.ReadInt32();
		Notes = _readString(msg);
		IsPremium = msg.ReadByte()==0?false:true;
		buildLimit = msg.ReadInt32();
		Expiry = msg.ReadInt64();
		Sequence = msg.ReadInt16();
		productionType = msg.ReadInt32();
		level = msg.ReadInt32();
		Summary = _readString(msg);
		IsVerified = msg.ReadByte()==0?false:true;
		IsBanned = msg.ReadByte()==0?false:true;
		isOpenForRent = msg.ReadByte()==0?false:true;
	}

}
