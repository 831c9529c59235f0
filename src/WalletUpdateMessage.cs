/// <summary>
/// Carries 12 fields, three of them strings, for one message body tagged by the cmd and sCmd values
/// set in its constructor. _encode writes the fields into a CDSMessageData in declaration order,
/// and _decode reads them back in that order.
/// </summary>
public class WalletUpdateMessage : CDSMessageBody
{
	public long Balance = 193L;

	public ulong Gold = 201uL;

	public int Amount = 81;

	public bool IsActive;


	public string Name = string.Empty;


	public uint Points = 238u;

	public string Note = string.Empty;

	public uint Weight = 244u;

	public ulong Limit = 10uL;

	public ulong Silver = 124uL;

	public string Label = string.Empty;

	public long Timestamp = 19L;

	public WalletUpdateMessage()
	{
		cmd = 1012;
		sCmd = 8;
	}

	protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
	{
		msg.WriteDate(Balance);
		// Gold, Limit and Silver go out as the long with the same eight bytes.
		msg.WriteDate((long)Gold);
		msg.WriteDate(Amount);
		// IsActive is one byte, 1 for true and 0 for false; on decode, any nonzero byte counts as
		// true.
		msg.WriteDate((byte)(IsActive ? 1 : 0));
		_writeString(msg, Name);
		msg.WriteDate(Points);
		_writeString(msg, Note);
		msg.WriteDate(Weight);
		msg.WriteDate((long)Limit);
		msg.WriteDate((long)Silver);
		_writeString(msg, Label);
		msg.WriteDate(Timestamp);
	}

	protected override void _decode(CDSMessageData msg)
	{
		Balance = msg.ReadInt64();
		Gold = msg.ReadUInt64();
		Amount = msg.ReadInt32();
		IsActive = msg.ReadByte() != 0;
		Name = _readString(msg);
		Points = msg.ReadUInt32();
		Note = _readString(msg);
		Weight = msg.ReadUInt32();
		Limit = msg.ReadUInt64();
		Silver = msg.ReadUInt64();
		Label = _readString(msg);
		Timestamp = msg.ReadInt64();
	}
}
