/*
 * Carries the body for command 1007, sub-command 13, and converts it to and from a CDSMessageData
 * stream. _encode and _decode walk the same field sequence, which differs from the declaration
 * order: the two booleans are declared first but travel after Text. Because the layout lives only
 * in these two methods, adding, removing or reordering a field means editing both at the same
 * position. A new instance starts from the field initialisers; a decode replaces every one of
 * them.
 */
using System.Net.Sockets;


public class CommandMessage1007Sub13 : CDSMessageBody
{
	public bool IsActive;
	public bool IsLocked;
	public int FirstInt = 69;
	public long FirstLong = 148L;
	public short FirstShort = 245;
	public ulong FirstULong = 53;
	public short SecondShort = 94;
	public int SecondInt = 117;
	public ulong SecondULong = 210;
	public short activity_id = 197;
	public short FourthShort = 103;
	public ushort FirstUShort = 173;
	public ulong ThirdULong = 99;
	public uint FirstUInt = 104;
	public uint SecondUInt = 215;
	public uint ThirdUInt = 128;
	public uint FourthUInt = 53;
	public int defendTotal = 113;
	public short forceLevel = 40;
	public ulong FourthULong = 250;
	public string Text = string.Empty;
	public long allTaskTime = 172L;
	public long ThirdLong = 28L;
	public uint equipGroupTime = 202;
	public short SixthShort = 103;
	public ushort SecondUShort = 175;
	public long FourthLong = 28L;
	public int FourthInt = 133;
	public ushort farmJourTime = 30;
	
	public CommandMessage1007Sub13() : base()
	{
		cmd = 1007;
		sCmd = 13;
	}
	
	/// <summary>
	/// The order in which the fields are declared has no effect on the stream; only the order of
	/// the calls in this method sets it.
	/// </summary>
	protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
	{
		msg.WriteDate(FirstInt);
		msg.WriteDate(FirstLong);
		msg.WriteDate(FirstShort);
		// Each ulong is sent as the long with the same eight bytes. FirstULong = 53 is written as
		// the long 53.
		msg.WriteDate((long)FirstULong);
		msg.WriteDate(SecondShort);
		msg.WriteDate(SecondInt);
		msg.WriteDate((long)SecondULong);
		msg.WriteDate(activity_id);
		msg.WriteDate(FourthShort);
		msg.WriteDate(FirstUShort);
		msg.WriteDate((long)ThirdULong);
		msg.WriteDate(FirstUInt);
		msg.WriteDate(SecondUInt);
		msg.WriteDate(ThirdUInt);
		msg.WriteDate(FourthUInt);
		msg.WriteDate(defendTotal);
		msg.WriteDate(forceLevel);
		msg.WriteDate((long)FourthULong);
		_writeString(msg, Text);
		// The two flags go out as one byte each, 1 for true and 0 for false, right after Text.
		msg.WriteDate((byte)(IsActive ? 1 : 0));
		msg.WriteDate((byte)(IsLocked ? 1 : 0));
		msg.WriteDate(allTaskTime);
		msg.WriteDate(ThirdLong);
		msg.WriteDate(equipGroupTime);
		msg.WriteDate(SixthShort);
		msg.WriteDate(SecondUShort);
		msg.WriteDate(FourthLong);
		msg.WriteDate(FourthInt);
		msg.WriteDate(farmJourTime);
	}
	
	/// <summary>
	/// Mirrors _encode step by step with matching widths: each ulong written through a long is read
	/// with ReadUInt64, and each flag byte becomes true when nonzero.
	/// </summary>
	protected override void _decode(CDSMessageData msg)
	{
		FirstInt = msg.ReadInt32();
		FirstLong = msg.ReadInt64();
		FirstShort = msg.ReadInt16();
		FirstULong = msg.ReadUInt64();
		SecondShort = msg.ReadInt16();
		SecondInt = msg.ReadInt32();
		SecondULong = msg.ReadUInt64();
		activity_id = msg.ReadInt16();
		FourthShort = msg.ReadInt16();
		FirstUShort = msg.ReadUInt16();
		ThirdULong = msg.ReadUInt64();
		FirstUInt = msg.ReadUInt32();
		SecondUInt = msg.ReadUInt32();
		ThirdUInt = msg.ReadUInt32();
		FourthUInt = msg.ReadUInt32();
		defendTotal = msg.ReadInt32();
		forceLevel = msg.ReadInt16();
		FourthULong = msg.ReadUInt64();
		Text = _readString(msg);
		IsActive = msg.ReadByte() != 0;
		IsLocked = msg.ReadByte() != 0;
		allTaskTime = msg.ReadInt64();
		ThirdLong = msg.ReadInt64();
		equipGroupTime = msg.ReadUInt32();
		SixthShort = msg.ReadInt16();
		SecondUShort = msg.ReadUInt16();
		FourthLong = msg.ReadInt64();
		FourthInt = msg.ReadInt32();
		farmJourTime = msg.ReadUInt16();
	}
}
