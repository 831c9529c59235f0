/// <summary>
/// Holds a body made only of numbers and flags for command 1011, sub-command 1, and writes and
/// reads it through a CDSMessageData stream in one fixed field order shared by _encode and _decode.
/// </summary>
public class CommandMessage1011Sub1 : CDSMessageBody
{
	public bool IsReady;
	public bool IsVisible;
	public bool IsClosed;
	public uint FirstUInt = 139;
	public int FirstInt = 60;
	public short FirstShort = 28;
	public short SecondShort = 199;
	public short ThirdShort = 152;
	public long FirstLong = 40L;
	public long SecondLong = 199L;
	public int SecondInt = 187;
	public short FourthShort = 229;
	
	public CommandMessage1011Sub1() : base()
	{
		cmd = 1011;
		sCmd = 1;
	}
	
	protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
	{
		msg.WriteDate(FirstUInt);
		msg.WriteDate(FirstInt);
		msg.WriteDate(FirstShort);
		msg.WriteDate(SecondShort);
		msg.WriteDate(ThirdShort);
		msg.WriteDate(FirstLong);
		// The flags are mixed in with the numbers rather than grouped: IsReady and IsVisible
		// follow FirstLong, and IsClosed follows SecondLong, each as one byte, 1 or 0.
		msg.WriteDate((byte)(IsReady ? 1 : 0));
		msg.WriteDate((byte)(IsVisible ? 1 : 0));
		msg.WriteDate(SecondLong);
		msg.WriteDate((byte)(IsClosed ? 1 : 0));
		msg.WriteDate(SecondInt);
		msg.WriteDate(FourthShort);
	}
	
	protected override void _decode(CDSMessageData msg)
	{
		FirstUInt = msg.ReadUInt32();
		FirstInt = msg.ReadInt32();
		FirstShort = msg.ReadInt16();
		SecondShort = msg.ReadInt16();
		ThirdShort = msg.ReadInt16();
		FirstLong = msg.ReadInt64();
		IsReady = msg.ReadByte() != 0;
		IsVisible = msg.ReadByte() != 0;
		SecondLong = msg.ReadInt64();
		IsClosed = msg.ReadByte() != 0;
		SecondInt = msg.ReadInt32();
		FourthShort = msg.ReadInt16();
	}
}
