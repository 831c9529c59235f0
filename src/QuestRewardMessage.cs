/// <summary>
/// Carries 24 fields for one message body, tagged with the cmd and sCmd values set in its
/// constructor. _encode writes the fields into a CDSMessageData in a fixed order, and _decode reads
/// them back in the same order. Flag is declared second but travels after Quality. Eight ulong
/// fields are written as long and read back with ReadUInt64.
/// </summary>
public class QuestRewardMessage : CDSMessageBody
{
	public ulong Serial = 127uL;

	public bool Flag;

	public short Level = 252;

	public uint Count = 50u;

	public ushort Slot = 128;

	public short Offset = 235;

	public ulong Mask = 255uL;

	public ulong Seed = 246uL;

	public ulong Key = 52uL;

	public int Rank = 215;

	public ulong Token = 189uL;

	public int Score = 229;

	public string Title = string.Empty;

	public ushort Quality = 184;

	public uint Duration = 143u;

	public string Description = string.Empty;

	public long Time = 85L;

	public ulong Reward = 184uL;

	public ushort Kind = 241;

	public ulong Owner = 81uL;

	public long Delta = 201L;

	public ushort Tier = 210;

	public ushort Region = 152;

	public ulong Stamp = 87uL;

	public QuestRewardMessage()
	{
		cmd = 1010;
		sCmd = 3;
	}

	protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
	{
		// Each ulong goes out as the long with the same eight bytes.
		msg.WriteDate((long)Serial);
		msg.WriteDate(Level);
		msg.WriteDate(Count);
		msg.WriteDate(Slot);
		msg.WriteDate(Offset);
		// A ulong above long.MaxValue becomes negative in this cast; for example,
		// 18446744073709551615 is written as -1 with its bits unchanged.
		msg.WriteDate((long)Mask);
		msg.WriteDate((long)Seed);
		msg.WriteDate((long)Key);
		msg.WriteDate(Rank);
		msg.WriteDate((long)Token);
		msg.WriteDate(Score);
		_writeString(msg, Title);
		msg.WriteDate(Quality);
		// Flag is written as one byte between Quality and Duration: 1 for true and 0 for false.
		msg.WriteDate((byte)(Flag ? 1 : 0));
		msg.WriteDate(Duration);
		_writeString(msg, Description);
		msg.WriteDate(Time);
		msg.WriteDate((long)Reward);
		msg.WriteDate(Kind);
		msg.WriteDate((long)Owner);
		msg.WriteDate(Delta);
		msg.WriteDate(Tier);
		msg.WriteDate(Region);
		msg.WriteDate((long)Stamp);
	}

	protected override void _decode(CDSMessageData msg)
	{
		Serial = msg.ReadUInt64();
		Level = msg.ReadInt16();
		Count = msg.ReadUInt32();
		Slot = msg.ReadUInt16();
		Offset = msg.ReadInt16();
		Mask = msg.ReadUInt64();
		Seed = msg.ReadUInt64();
		Key = msg.ReadUInt64();
		Rank = msg.ReadInt32();
		Token = msg.ReadUInt64();
		Score = msg.ReadInt32();
		Title = _readString(msg);
		Quality = msg.ReadUInt16();
		// Any nonzero byte gives true. This read must stay between Quality and Duration to match
		// _encode.
		Flag = msg.ReadByte() != 0;
		Duration = msg.ReadUInt32();
		Description = _readString(msg);
		Time = msg.ReadInt64();
		Reward = msg.ReadUInt64();
		Kind = msg.ReadUInt16();
		Owner = msg.ReadUInt64();
		Delta = msg.ReadInt64();
		Tier = msg.ReadUInt16();
		Region = msg.ReadUInt16();
		Stamp = msg.ReadUInt64();
	}
}
