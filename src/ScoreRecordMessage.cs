/// <summary>
/// Carries 17 numeric and boolean fields for one message body, tagged by the cmd and sCmd values
/// set in its constructor. _encode writes the fields into a CDSMessageData, and _decode reads them
/// back in the same order. IsLocked is fourth in the declarations but travels after Hash.
/// </summary>
public class ScoreRecordMessage : CDSMessageBody
{
	public long Gain = 163L;

	public long Cost = 102L;

	public ulong Identifier = 160uL;

	public bool IsLocked;

	public int Count = 73;

	public long Threshold = 178L;

	public ushort Grade = 115;

	public uint Rating = 81u;

	public short Depth = 3;

	public uint Frame = 134u;

	public uint Width = 100u;

	public uint Height = 46u;

	public ulong Epoch = 59uL;

	public uint Hash = 219u;

	public long Shift = 139L;

	public ushort Tag = 80;

	public uint Checksum = 166u;

	public ScoreRecordMessage()
	{
		cmd = 1007;
		sCmd = 9;
	}

	protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
	{
		msg.WriteDate(Gain);
		msg.WriteDate(Cost);
		// Identifier and Epoch go out as the long with the same eight bytes.
		msg.WriteDate((long)Identifier);
		msg.WriteDate(Count);
		msg.WriteDate(Threshold);
		msg.WriteDate(Grade);
		msg.WriteDate(Rating);
		msg.WriteDate(Depth);
		msg.WriteDate(Frame);
		msg.WriteDate(Width);
		msg.WriteDate(Height);
		msg.WriteDate((long)Epoch);
		msg.WriteDate(Hash);
		// IsLocked goes out as a single byte, 1 or 0, and _decode turns any nonzero byte into
		// true.
		msg.WriteDate((byte)(IsLocked ? 1 : 0));
		msg.WriteDate(Shift);
		msg.WriteDate(Tag);
		msg.WriteDate(Checksum);
	}

	protected override void _decode(CDSMessageData msg)
	{
		Gain = msg.ReadInt64();
		Cost = msg.ReadInt64();
		Identifier = msg.ReadUInt64();
		Count = msg.ReadInt32();
		Threshold = msg.ReadInt64();
		Grade = msg.ReadUInt16();
		Rating = msg.ReadUInt32();
		Depth = msg.ReadInt16();
		Frame = msg.ReadUInt32();
		Width = msg.ReadUInt32();
		Height = msg.ReadUInt32();
		Epoch = msg.ReadUInt64();
		Hash = msg.ReadUInt32();
		IsLocked = msg.ReadByte() != 0;
		Shift = msg.ReadInt64();
		Tag = msg.ReadUInt16();
		Checksum = msg.ReadUInt32();
	}
}
