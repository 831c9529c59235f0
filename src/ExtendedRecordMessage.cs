/*
 * Holds thirty fields for the message with cmd 1007 and sCmd 11. _encode writes them to a
 * CDSMessageData, and _decode assigns each one back in the same order. Four strings sit among the
 * numeric fields and go through the base helpers _writeString and _readString. The two booleans
 * are declared first but travel as single bytes deep in the sequence. Changing the order, type or
 * presence of a field in one method without the other shifts every later read.
 */
using System;

public class ExtendedRecordMessage : CDSMessageBody
{ 
	public bool	IsSealed;
	public bool	isUpdated;
	public ulong	gold = 149;
	public long	Origin = 89;
	public ushort	Group = 87;
	public int	Ordinal = 39;
	public uint	Version = 63;
	public ulong	Signature = 51;
	public long	Anchor = 133;
	public uint	Span = 100;
	public string	userName = string.Empty;
	public uint	Bracket = 210;
	public short	Velocity = 101;
	public short	Momentum = 250;
	public ushort	Stage = 21;
	public int	Luck = 170;
	public short	Ratio = 191;
	public string	Tag = string.Empty;
	public ushort	Cluster = 198;
	public string	Remark = string.Empty;
	public uint	expLv = 19;
	public long	Deposit = 226;
	public uint	Margin = 41;
	public uint	Gauge = 85;
	public uint	Reserve = 179;
	public uint	Reach = 214;
	public long	Elapsed = 180;
	public ushort	Grade = 190;
	public string	Caption = string.Empty;
	public uint	Checkpoint = 193;
	public ExtendedRecordMessage()
	{
		cmd = 1007;
		// The constructor only sets the cmd/sCmd pair, and decoding never changes it.
		sCmd = 11;
		}

	protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
	{
		// The ulong fields gold and Signature are sent as the signed 64-bit values with the same
		// eight bytes. The decoder reads them back as UInt64, so every value round-trips unchanged.
		msg.WriteDate((long)gold);
		msg.WriteDate(Origin);
		msg.WriteDate(Group);
		msg.WriteDate(Ordinal);
		msg.WriteDate(Version);
		// For example, a Signature of 9223372036854775808 is written as long.MinValue and read
		// back unchanged.
		msg.WriteDate((long)Signature);
		msg.WriteDate(Anchor);
		msg.WriteDate(Span);
		_writeString(msg, userName);
		msg.WriteDate(Bracket);
		msg.WriteDate(Velocity);
		msg.WriteDate(Momentum);
		msg.WriteDate(Stage);
		msg.WriteDate(Luck);
		msg.WriteDate(Ratio);
		// IsSealed goes out as 1 or 0 right after Ratio, and _decode takes any nonzero byte as
		// true.
		msg.WriteDate((byte)(IsSealed ? 1 : 0));
		_writeString(msg, Tag);
		msg.WriteDate(Cluster);
		_writeString(msg, Remark);
		msg.WriteDate(expLv);
		// isUpdated sits between expLv and Deposit. A decoded nonzero byte such as 255 becomes
		// true and is sent again as 1.
		msg.WriteDate((byte)(isUpdated ? 1 : 0));
		msg.WriteDate(Deposit);
		msg.WriteDate(Margin);
		msg.WriteDate(Gauge);
		msg.WriteDate(Reserve);
		msg.WriteDate(Reach);
		msg.WriteDate(Elapsed);
		msg.WriteDate(Grade);
		_writeString(msg, Caption);
		msg.WriteDate(Checkpoint);
	}
	protected override void _decode(CDSMessageData msg)
	{
		gold = msg.ReadUInt64();
		Origin = msg.ReadInt64();
		Group = msg.ReadUInt16();
		Ordinal = msg.ReadInt32();
		Version = msg.ReadUInt32();
		Signature = msg.ReadUInt64();
		Anchor = msg.ReadInt64();
		Span = msg.ReadUInt32();
		userName = _readString(msg);
		Bracket = msg.ReadUInt32();
		Velocity = msg.ReadInt16();
		Momentum = msg.ReadInt16();
		Stage = msg.ReadUInt16();
		Luck = msg.ReadInt32();
		Ratio = msg.ReadInt16();
		IsSealed = msg.ReadByte()==0?false:true;
		Tag = _readString(msg);
		Cluster = msg.ReadUInt16();
		Remark = _readString(msg);
		expLv = msg.ReadUInt32();
		isUpdated = msg.ReadByte()==0?false:true;
		Deposit = msg.ReadInt64();
		Margin = msg.ReadUInt32();
		Gauge = msg.ReadUInt32();
		Reserve = msg.ReadUInt32();
		Reach = msg.ReadUInt32();
		Elapsed = msg.ReadInt64();
		Grade = msg.ReadUInt16();
		Caption = _readString(msg);
		Checkpoint = msg.ReadUInt32();
	}

}
