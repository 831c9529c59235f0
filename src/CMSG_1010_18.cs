/*
 * Carries one message body whose cmd/sCmd pair is fixed at 1010 and 18, with twenty-six public
 * fields that _encode writes to a CDSMessageData and _decode reads back in the same sequence. The
 * wire sequence differs from the declaration order, so these two methods are the only record of
 * the layout and must change together. A field moved in one method but not the other shifts every
 * later read. The field initializers are only defaults for a new instance, because _decode assigns
 * every field.
 */
using System;

public class CMSG_1010_18 : CDSMessageBody
{ 
	public uint	Interval = 8;
	public bool	IsActive;
	public ushort	memberId = 146;
	public long	Timestamp = 78;
	public ulong	Serial = 157;
	public uint	Revision = 217;
	public ulong	Token = 32;
	public long	Offset = 170;
	public short	taxPercent = 188;
	public ushort	Slot = 81;
	public int	Quantity = 225;
	public short	taxLevel = 134;
	public long	Duration = 77;
	public ushort	Index = 189;
	public uint	errCode = 125;
	public string	name = string.Empty;
	public string	Description = string.Empty;
	public ushort	Width = 194;
	public uint	Height = 93;
	public long	Deadline = 231;
	public int	Population = 73;
	public long	everyMemberTaxCanUse = 70;
	public short	Scale = 190;
	public short	Rank = 189;
	public ulong	Checksum = 220;
	public ushort	Flags = 143;
	public CMSG_1010_18()
	{
		// cmd and sCmd are not declared in this class and are set only here; neither _encode nor
		// _decode touches them.
		cmd = 1010;
		sCmd = 18;
		}

	protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
	{
		msg.WriteDate(Interval);
		msg.WriteDate(memberId);
		msg.WriteDate(Timestamp);
		// Serial is sent as the signed 64-bit value with the same eight bytes.
		msg.WriteDate((long)Serial);
		msg.WriteDate(Revision);
		msg.WriteDate((long)Token);
		msg.WriteDate(Offset);
		msg.WriteDate(taxPercent);
		msg.WriteDate(Slot);
		msg.WriteDate(Quantity);
		msg.WriteDate(taxLevel);
		msg.WriteDate(Duration);
		// IsActive is declared second but is written here, after Duration, as 1 or 0. _decode
		// turns any nonzero byte into true, so a 2 comes back as true and is sent again as 1.
		msg.WriteDate((byte)(IsActive ? 1 : 0));
		msg.WriteDate(Index);
		msg.WriteDate(errCode);
		_writeString(msg, name);
		_writeString(msg, Description);
		msg.WriteDate(Width);
		msg.WriteDate(Height);
		msg.WriteDate(Deadline);
		msg.WriteDate(Population);
		msg.WriteDate(everyMemberTaxCanUse);
		msg.WriteDate(Scale);
		msg.WriteDate(Rank);
		// For example, a Checksum of 18446744073709551615 is written as -1, and ReadUInt64
		// restores the original value.
		msg.WriteDate((long)Checksum);
		msg.WriteDate(Flags);
	}
	protected override void _decode(CDSMessageData msg)
	{
		Interval = msg.ReadUInt32();
		memberId = msg.ReadUInt16();
		Timestamp = msg.ReadInt64();
		Serial = msg.ReadUInt64();
		Revision = msg.ReadUInt32();
		Token = msg.ReadUInt64();
		Offset = msg.ReadInt64();
		taxPercent = msg.ReadInt16();
		Slot = msg.ReadUInt16();
		Quantity = msg.ReadInt32();
		taxLevel = msg.ReadInt16();
		Duration = msg.ReadInt64();
		IsActive = msg.ReadByte()==0?false:true;
		Index = msg.ReadUInt16();
		errCode = msg.ReadUInt32();
		name = _readString(msg);
		Description = _readString(msg);
		Width = msg.ReadUInt16();
		Height = msg.ReadUInt32();
		Deadline = msg.ReadInt64();
		Population = msg.ReadInt32();
		everyMemberTaxCanUse = msg.ReadInt64();
		Scale = msg.ReadInt16();
		Rank = msg.ReadInt16();
		Checksum = msg.ReadUInt64();
		Flags = msg.ReadUInt16();
	}

}
