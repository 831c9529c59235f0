/// <summary>
/// Carries 28 numeric, boolean and string fields as one message body, tagged by the cmd and sCmd
/// values its constructor sets on the base class. _encode writes the fields into a CDSMessageData
/// in a fixed order, and _decode reads them back in that same order, so the two methods define one
/// wire layout and must change together. Fields keep their initializer values until the caller sets
/// them or _decode overwrites them.
/// </summary>
public class IncubationStatusMessage : CDSMessageBody
{
	public int Total = 221;

	public ulong Serial = 51uL;

	public bool IsEnabled;

	public short Depth = 50;

	public ushort Angle = 177;

	public ushort Capacity = 83;

	public string Message = string.Empty;

	public bool IsVisible;

	public long StartTime = 171L;

	public long EndTime = 36L;

	public bool IsRepeat;

	public uint Interval = 69u;

	public ulong Handle = 17uL;

	public bool IsLoop;

	public short Port = 254;

	public int Size = 95;

	public ushort Padding = 115;

	public ushort Stride = 56;

	public uint Distance = 174u;

	public short Radius = 158;

	public ulong Scale = 9uL;

	public short Bias = 232;

	public short Offset = 150;

	public uint Weight = 136u;

	public long Increment = 9L;

	public ulong Ceiling = 11uL;

	public short Floor = 186;

	public ushort Margin = 242;

	public IncubationStatusMessage()
	{
		// cmd and sCmd are inherited fields, so a new instance carries 1011 and 11 before it is
		// ever encoded.
		cmd = 1011;
		sCmd = 11;
	}

	protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
	{
		msg.WriteDate(Total);
		// Serial, Handle, Scale and Ceiling go out as the long with the same eight bytes.
		msg.WriteDate((long)Serial);
		// A bool goes out as one byte: 1 for true and 0 for false.
		msg.WriteDate((byte)(IsEnabled ? 1 : 0));
		msg.WriteDate(Depth);
		msg.WriteDate(Angle);
		msg.WriteDate(Capacity);
		// Message is written through the base class's _writeString helper, and _decode reads it
		// back with _readString at the same position, between Capacity and IsVisible.
		_writeString(msg, Message);
		msg.WriteDate((byte)(IsVisible ? 1 : 0));
		msg.WriteDate(StartTime);
		msg.WriteDate(EndTime);
		msg.WriteDate((byte)(IsRepeat ? 1 : 0));
		msg.WriteDate(Interval);
		msg.WriteDate((long)Handle);
		msg.WriteDate((byte)(IsLoop ? 1 : 0));
		msg.WriteDate(Port);
		msg.WriteDate(Size);
		msg.WriteDate(Padding);
		msg.WriteDate(Stride);
		msg.WriteDate(Distance);
		msg.WriteDate(Radius);
		msg.WriteDate((long)Scale);
		msg.WriteDate(Bias);
		msg.WriteDate(Offset);
		msg.WriteDate(Weight);
		msg.WriteDate(Increment);
		msg.WriteDate((long)Ceiling);
		msg.WriteDate(Floor);
		msg.WriteDate(Margin);
	}

	protected override void _decode(CDSMessageData msg)
	{
		Total = msg.ReadInt32();
		Serial = msg.ReadUInt64();
		// Any nonzero byte decodes as true, so a byte of 2 still gives IsEnabled true. Every read
		// must stay in the write order, or each later field is taken from the wrong bytes.
		IsEnabled = msg.ReadByte() != 0;
		Depth = msg.ReadInt16();
		Angle = msg.ReadUInt16();
		Capacity = msg.ReadUInt16();
		Message = _readString(msg);
		IsVisible = msg.ReadByte() != 0;
		StartTime = msg.ReadInt64();
		EndTime = msg.ReadInt64();
		IsRepeat = msg.ReadByte() != 0;
		Interval = msg.ReadUInt32();
		Handle = msg.ReadUInt64();
		IsLoop = msg.ReadByte() != 0;
		Port = msg.ReadInt16();
		Size = msg.ReadInt32();
		Padding = msg.ReadUInt16();
		Stride = msg.ReadUInt16();
		Distance = msg.ReadUInt32();
		Radius = msg.ReadInt16();
		Scale = msg.ReadUInt64();
		Bias = msg.ReadInt16();
		Offset = msg.ReadInt16();
		Weight = msg.ReadUInt32();
		Increment = msg.ReadInt64();
		Ceiling = msg.ReadUInt64();
		Floor = msg.ReadInt16();
		Margin = msg.ReadUInt16();
	}
}
