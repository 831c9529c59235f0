/// <summary>
/// Holds match room settings as a message body. _encode writes them to a CDSMessageData and _decode
/// reads them back in the same order, and the constructor fixes cmd and sCmd. IsPrivate is declared
/// next to the other flags but is written last, after ColorIndex, because the wire order follows
/// these methods only.
/// </summary>
public class MatchSettingsBody: CDSMessageBody
{
	public ulong        MatchId = 229;
	public int       MaxPlayers       = 128;
	public int       MinPlayers       = 162;
	public string  RoomTitle       = string.Empty;
	public uint         MapId         = 31;
	public short        Handicap   = 57;
	public ushort       GameMode    = 58;
	public ushort       TimeLimit     = 22;
	public long       StartDelay            = 64;
	public uint         SeedValue            = 99;
	public bool    IsRanked     ;
	public bool    AllowSpectators     ;
	public bool    IsPrivate     ;
	public short        RegionIndex         = 10;
	public ulong        HostUid       = 6;
	public ulong        LobbyId          = 233;
	public long         EntryFee     = 90;
	public ushort    ColorIndex      = 120;
	public MatchSettingsBody(){
		this.cmd = 1002;
		this.sCmd = 16;
	}
	protected override void _encode( CDSMessageData msg, int uid = 0, int token = 0) {
		// MatchId, HostUid and LobbyId go out as the long with the same eight bytes.
		msg.WriteDate((long)MatchId);
		msg.WriteDate(MaxPlayers);
		msg.WriteDate(MinPlayers);
		_writeString( msg, RoomTitle );
		msg.WriteDate(MapId);
		// Bools are written as a 1 or 0 byte, and _decode treats any nonzero byte as true.
		msg.WriteDate((byte)(IsRanked ? 1:0));
		msg.WriteDate(Handicap);
		msg.WriteDate(GameMode);
		msg.WriteDate(TimeLimit);
		msg.WriteDate((byte)(AllowSpectators ? 1:0));
		msg.WriteDate(StartDelay);
		msg.WriteDate(SeedValue);
		msg.WriteDate(RegionIndex);
		// A HostUid of ulong.MaxValue goes out as long -1, while values below 2^63 keep their
		// number.
		msg.WriteDate((long)HostUid);
		msg.WriteDate((long)LobbyId);
		msg.WriteDate(EntryFee);
		msg.WriteDate(ColorIndex);
		msg.WriteDate((byte)(IsPrivate ? 1:0));
	}
	protected override void _decode( CDSMessageData msg ) {
		// Reads must follow the _encode sequence step for step. MaxPlayers and MinPlayers are both
		// int, so swapping their reads would still decode without error but would exchange the two
		// values.
		MatchId = msg.ReadUInt64();
		MaxPlayers = msg.ReadInt32();
		MinPlayers = msg.ReadInt32();
		RoomTitle = _readString( msg );
		MapId = msg.ReadUInt32();
		IsRanked = msg.ReadByte() != 0;
		Handicap = msg.ReadInt16();
		GameMode = msg.ReadUInt16();
		TimeLimit = msg.ReadUInt16();
		AllowSpectators = msg.ReadByte() != 0;
		StartDelay = msg.ReadInt64();
		SeedValue = msg.ReadUInt32();
		RegionIndex = msg.ReadInt16();
		HostUid = msg.ReadUInt64();
		LobbyId = msg.ReadUInt64();
		EntryFee = msg.ReadInt64();
		ColorIndex = msg.ReadUInt16();
		IsPrivate = msg.ReadByte() != 0;
	}
}
