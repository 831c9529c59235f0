/// <summary>
/// Serializes twelve fields for the message with cmd 1027 and sCmd 4, and _decode reads them in
/// exactly the order _encode writes them. The two methods must stay aligned, or every field after a
/// change is misread.
/// </summary>
public class CompactStatusMessage : CDSMessageBody
{ 
	public ushort	assetId = 165;
	public uint	Frame = 154;
	public long	salePrice = 216;
	public int	color = 45;
	public ulong	Ticket = 84;
	public short	Bearing = 136;
	public ushort	Lane = 168;
	public uint	Sector = 217;
	public uint	Cycle = 241;
	public uint	Pulse = 125;
	public short	Shift = 178;
	public bool	IsOpen;
	public CompactStatusMessage()
	{
		cmd = 1027;
		sCmd = 4;
		}

	protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
	{
		msg.WriteDate(assetId);
		msg.WriteDate(Frame);
		msg.WriteDate(salePrice);
		msg.WriteDate(color);
		// Ticket goes out as the long with the same eight bytes.
		msg.WriteDate((long)Ticket);
		msg.WriteDate(Bearing);
		msg.WriteDate(Lane);
		msg.WriteDate(Sector);
		msg.WriteDate(Cycle);
		// IsOpen is declared last but is sent here, between Cycle and Pulse, as 1 or 0; any
		// nonzero byte decodes as true.
		msg.WriteDate((byte)(IsOpen ? 1 : 0));
		msg.WriteDate(Pulse);
		msg.WriteDate(Shift);
	}
	protected override void _decode(CDSMessageData msg)
	{
		assetId = msg.ReadUInt16();
		Frame = msg.ReadUInt32();
		salePrice = msg.ReadInt64();
		color = msg.ReadInt32();
		Ticket = msg.ReadUInt64();
		Bearing = msg.ReadInt16();
		Lane = msg.ReadUInt16();
		Sector = msg.ReadUInt32();
		Cycle = msg.ReadUInt32();
		IsOpen = msg.ReadByte()==0?false:true;
		Pulse = msg.ReadUInt32();
		Shift = msg.ReadInt16();
	}

}
