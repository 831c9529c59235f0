/*
 * Holds the body for command 1007, sub-command 4, which mixes six strings with numeric fields, and
 * moves it to and from a CDSMessageData stream. _encode writes the fields in one fixed sequence
 * and _decode reads them in that same sequence, with the strings going through the shared
 * _writeString and _readString helpers. The two methods must stay in step, since a mismatch at one
 * position misreads everything after it.
 */
using System.Net.Sockets;


public class CommandMessage1007Sub4 : CDSMessageBody
{
	public bool IsPrimary;
	public bool IsSecondary;
	public ulong season_task_time = 33;
	public ulong season_next_time_local = 22;
	public ulong season_next_time = 163;
	public string Text = string.Empty;
	public string Label = string.Empty;
	public string Note = string.Empty;
	public int FirstInt = 255;
	public string Comment = string.Empty;
	public int SecondInt = 16;
	public ushort FirstUShort = 171;
	public string Tag = string.Empty;
	public uint cur_rank = 42;
	public ushort SecondUShort = 87;
	public long FirstLong = 111;
	public ulong FourthULong = 239;
	public ulong FifthULong = 39;
	public string Key = string.Empty;
	public int granted_times = 8;
	public long SecondLong = 200;
	public short FirstShort = 17;
	
	public CommandMessage1007Sub4() : base()
	{
		cmd = 1007;
		sCmd = 4;
	}
	
	protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
	{
		// Each ulong is written as the long with the same eight bytes.
		msg.WriteDate((long)season_task_time);
		// IsPrimary sits between the first and second ulong rather than next to the other flag;
		// _decode expects it at exactly this point.
		msg.WriteDate((byte)(IsPrimary ? 1 : 0));
		msg.WriteDate((long)season_next_time_local);
		msg.WriteDate((long)season_next_time);
		_writeString(msg, Text);
		_writeString(msg, Label);
		_writeString(msg, Note);
		msg.WriteDate(FirstInt);
		_writeString(msg, Comment);
		msg.WriteDate(SecondInt);
		msg.WriteDate(FirstUShort);
		_writeString(msg, Tag);
		msg.WriteDate(cur_rank);
		msg.WriteDate((byte)(IsSecondary ? 1 : 0));
		msg.WriteDate(SecondUShort);
		msg.WriteDate(FirstLong);
		msg.WriteDate((long)FourthULong);
		msg.WriteDate((long)FifthULong);
		_writeString(msg, Key);
		msg.WriteDate(granted_times);
		msg.WriteDate(SecondLong);
		msg.WriteDate(FirstShort);
	}
	
	/// <summary>
	/// Reads back each value at the width it was written: eight bytes for the ulongs and one byte
	/// per flag, with any nonzero flag byte read as true.
	/// </summary>
	protected override void _decode(CDSMessageData msg)
	{
		season_task_time = msg.ReadUInt64();
		IsPrimary = msg.ReadByte() != 0;
		season_next_time_local = msg.ReadUInt64();
		season_next_time = msg.ReadUInt64();
		Text = _readString(msg);
		Label = _readString(msg);
		Note = _readString(msg);
		FirstInt = msg.ReadInt32();
		Comment = _readString(msg);
		SecondInt = msg.ReadInt32();
		FirstUShort = msg.ReadUInt16();
		Tag = _readString(msg);
		cur_rank = msg.ReadUInt32();
		IsSecondary = msg.ReadByte() != 0;
		SecondUShort = msg.ReadUInt16();
		FirstLong = msg.ReadInt64();
		FourthULong = msg.ReadUInt64();
		FifthULong = msg.ReadUInt64();
		Key = _readString(msg);
		granted_times = msg.ReadInt32();
		SecondLong = msg.ReadInt64();
		FirstShort = msg.ReadInt16();
	}
}
