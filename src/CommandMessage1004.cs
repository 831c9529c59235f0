/*
 * Holds the body for command 1004, sub-command 27, as public fields, and turns it to and from a
 * CDSMessageData stream. _encode writes every field in a fixed sequence, and _decode reads them
 * back in that same sequence, so the two methods together define one layout that must change in
 * both places at once. Booleans travel as a single byte. The field initialisers only shape a
 * freshly built object; a decode overwrites every one of them.
 */
using System.Net.Sockets;


public class CommandMessage1004 : CDSMessageBody
{
	public ushort power = 162;
	public short FirstShort = 192;
	public bool IsEnabled;
	public int op_id = 44;
	public int SecondInt = 9;
	public uint FirstUInt = 227;
	public uint SecondUInt = 103;
	public long FirstLong = 171;
	public ushort SecondUShort = 68;
	public ulong FirstULong = 138L;
	public long SecondLong = 218L;
	public uint ThirdUInt = 109;
	public short ThirdShort = 219;
	public short FourthShort = 70;
	public short item_num = 95;
	public ushort op_level = 250;
	public long ThirdLong = 142L;
	public short SixthShort = 136;
	public short SeventhShort = 11;
	public string Text = string.Empty;
	public int pow_laravel_num = 224;
	public ushort FourthUShort = 220;
	public int FifthInt = 154;
	public ushort FifthUShort = 127;
	public short EighthShort = 151;
	public string Label = string.Empty;
	public string token = string.Empty;
	public long activity_end_time = 225L;
	public ulong SecondULong = 223;
	
	public CommandMessage1004() : base()
	{
		cmd = 1004;
		sCmd = 27;
	}
	
	protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
	{
		msg.WriteDate(power);
		msg.WriteDate(FirstShort);
		// true goes out as byte 1 and false as 0; _decode treats any nonzero byte as true.
		msg.WriteDate((byte)(IsEnabled ? 1 : 0));
		msg.WriteDate(op_id);
		msg.WriteDate(SecondInt);
		msg.WriteDate(FirstUInt);
		msg.WriteDate(SecondUInt);
		msg.WriteDate(FirstLong);
		msg.WriteDate(SecondUShort);
		// The ulong is sent as the long with the same eight bytes.
		msg.WriteDate((long)FirstULong);
		msg.WriteDate(SecondLong);
		msg.WriteDate(ThirdUInt);
		msg.WriteDate(ThirdShort);
		msg.WriteDate(FourthShort);
		msg.WriteDate(item_num);
		msg.WriteDate(op_level);
		msg.WriteDate(ThirdLong);
		msg.WriteDate(SixthShort);
		msg.WriteDate(SeventhShort);
		_writeString(msg, Text);
		msg.WriteDate(pow_laravel_num);
		msg.WriteDate(FourthUShort);
		msg.WriteDate(FifthInt);
		msg.WriteDate(FifthUShort);
		msg.WriteDate(EighthShort);
		_writeString(msg, Label);
		// The int parameter named token hides the string field, so this.token is needed to write
		// the field rather than the parameter.
		_writeString(msg, this.token);
		msg.WriteDate(activity_end_time);
		// The unchecked cast keeps all 64 bits, so a SecondULong of 18446744073709551615 is
		// written as the long -1.
		msg.WriteDate((long)SecondULong);
	}
	
	/// <summary>
	/// Reads each field at the same width and position _encode wrote it; one read of the wrong
	/// width here shifts every later field.
	/// </summary>
	protected override void _decode(CDSMessageData msg)
	{
		power = msg.ReadUInt16();
		FirstShort = msg.ReadInt16();
		IsEnabled = msg.ReadByte() != 0;
		op_id = msg.ReadInt32();
		SecondInt = msg.ReadInt32();
		FirstUInt = msg.ReadUInt32();
		SecondUInt = msg.ReadUInt32();
		FirstLong = msg.ReadInt64();
		SecondUShort = msg.ReadUInt16();
		FirstULong = msg.ReadUInt64();
		SecondLong = msg.ReadInt64();
		ThirdUInt = msg.ReadUInt32();
		ThirdShort = msg.ReadInt16();
		FourthShort = msg.ReadInt16();
		item_num = msg.ReadInt16();
		op_level = msg.ReadUInt16();
		ThirdLong = msg.ReadInt64();
		SixthShort = msg.ReadInt16();
		SeventhShort = msg.ReadInt16();
		Text = _readString(msg);
		pow_laravel_num = msg.ReadInt32();
		FourthUShort = msg.ReadUInt16();
		FifthInt = msg.ReadInt32();
		FifthUShort = msg.ReadUInt16();
		EighthShort = msg.ReadInt16();
		Label = _readString(msg);
		token = _readString(msg);
		activity_end_time = msg.ReadInt64();
		SecondULong = msg.ReadUInt64();
	}
}
