/// <summary>
/// Carries 29 fields for one message body, whose cmd and sCmd values are set in the constructor;
/// _encode writes the fields into a CDSMessageData and _decode reads them back. The wire order
/// differs from the declaration order: IsVisible and IsOpen go first, IsShared follows Phase, and
/// IsSealed follows Span. Four strings go out through the base helpers, two in the middle of the
/// layout and two at the end. Any change to the order in one method must be mirrored in the other.
/// </summary>
public class ProfileSettingsMessage : CDSMessageBody
{
	public bool IsVisible;

	public bool IsOpen;

	public bool IsShared;

	public bool IsSealed;

	public int Code = 206;

	public ulong Serial = 94uL;

	public long Start = 132L;

	public long End = 112L;

	public ulong Origin = 238uL;

	public ushort Phase = 6;

	public long Credit = 97L;

	public ulong Debit = 120uL;

	public long Balance = 169L;

	public uint Lane = 167u;

	public ushort Sector = 113;

	public ushort Mode = 153;

	public string Alias = string.Empty;

	public string Comment = string.Empty;

	public uint Limit = 217u;

	public int Span = 248;

	public ulong Nonce = 176uL;

	public uint Revision = 193u;

	public short Yaw = 187;

	public short Pitch = 240;

	public short Roll = 122;

	public short Gap = 31;

	public uint Options = 153u;

	public string Caption = string.Empty;

	public string Summary = string.Empty;

	public ProfileSettingsMessage()
	{
		// New instances carry cmd 1002 and sCmd 2 in the inherited fields.
		cmd = 1002;
		sCmd = 2;
	}

	protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
	{
		// Each bool becomes one byte, so IsVisible true and IsOpen false are written as 1 and then
		// 0.
		msg.WriteDate((byte)(IsVisible ? 1 : 0));
		msg.WriteDate((byte)(IsOpen ? 1 : 0));
		msg.WriteDate(Code);
		// Serial, Origin, Debit and Nonce go out as the long with the same eight bytes.
		msg.WriteDate((long)Serial);
		msg.WriteDate(Start);
		msg.WriteDate(End);
		msg.WriteDate((long)Origin);
		msg.WriteDate(Phase);
		msg.WriteDate((byte)(IsShared ? 1 : 0));
		msg.WriteDate(Credit);
		msg.WriteDate((long)Debit);
		msg.WriteDate(Balance);
		msg.WriteDate(Lane);
		msg.WriteDate(Sector);
		msg.WriteDate(Mode);
		// Alias and Comment are written back to back, so _decode must read them in this same order
		// or their values swap.
		_writeString(msg, Alias);
		_writeString(msg, Comment);
		msg.WriteDate(Limit);
		msg.WriteDate(Span);
		msg.WriteDate((byte)(IsSealed ? 1 : 0));
		msg.WriteDate((long)Nonce);
		msg.WriteDate(Revision);
		msg.WriteDate(Yaw);
		msg.WriteDate(Pitch);
		msg.WriteDate(Roll);
		msg.WriteDate(Gap);
		msg.WriteDate(Options);
		_writeString(msg, Caption);
		_writeString(msg, Summary);
	}

	protected override void _decode(CDSMessageData msg)
	{
		// Any nonzero byte reads as true. Decoding walks the same sequence as _encode, including
		// IsShared after Phase and IsSealed after Span.
		IsVisible = msg.ReadByte() != 0;
		IsOpen = msg.ReadByte() != 0;
		Code = msg.ReadInt32();
		Serial = msg.ReadUInt64();
		Start = msg.ReadInt64();
		End = msg.ReadInt64();
		Origin = msg.ReadUInt64();
		Phase = msg.ReadUInt16();
		IsShared = msg.ReadByte() != 0;
		Credit = msg.ReadInt64();
		Debit = msg.ReadUInt64();
		Balance = msg.ReadInt64();
		Lane = msg.ReadUInt32();
		Sector = msg.ReadUInt16();
		Mode = msg.ReadUInt16();
		Alias = _readString(msg);
		Comment = _readString(msg);
		Limit = msg.ReadUInt32();
		Span = msg.ReadInt32();
		IsSealed = msg.ReadByte() != 0;
		Nonce = msg.ReadUInt64();
		Revision = msg.ReadUInt32();
		Yaw = msg.ReadInt16();
		Pitch = msg.ReadInt16();
		Roll = msg.ReadInt16();
		Gap = msg.ReadInt16();
		Options = msg.ReadUInt32();
		Caption = _readString(msg);
		Summary = _readString(msg);
	}
}
