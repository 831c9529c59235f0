/// <summary>
/// Carries a room snapshot of ids, counters, three strings and six flags, written to and read from
/// CDSMessageData by the _encode and _decode overrides. The three strings pass through _writeString
/// and _readString between the numbers, so the reader reaches each later field only after decoding
/// the strings before it. Both methods must keep the same order and the same integer type for each
/// field.
/// </summary>
public class RoomStateReply : CDSMessageBody
{

    public ushort Level = 77;
    public short Rank = 198;
    public int Experience = 178;
    public ushort MapId = 235;
    public string Title = string.Empty;
    public ulong AccountId = 28;
    public short ChannelType = 135;
    public bool IsReady;
    public ushort Slot = 136;
    public int Gold = 185;
    public short Penalty = 184;
    public string Nickname = string.Empty;
    public ulong SessionId = 116;
    public bool IsVisible;
    public bool IsMuted;
    public ulong Timestamp = 157;
    public ushort Region = 142;
    public bool IsPinned;
    public short Bonus = 181;
    public uint Revision = 28;
    public ulong OwnerId = 58;
    public bool IsLocked;
    public bool IsActive;
    public string Tag = string.Empty;
    public long Duration = 37;
    public short Faction = 37;
    public long StartTime = 250;

    public RoomStateReply()
    {
        // Sub-command 12 under command 1012 marks this reply.
        cmd = 1012;
        sCmd = 12;
    }

    protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
    {
        msg.WriteDate(Level);
        msg.WriteDate(Rank);
        msg.WriteDate(Experience);
        msg.WriteDate(MapId);
        _writeString(msg, Title);
        // An unsigned 64-bit id goes out as the signed long with the same eight bytes.
        msg.WriteDate((long)AccountId);
        msg.WriteDate(ChannelType);
        // IsReady goes out as a single byte between ChannelType and Slot, with 1 for true and 0
        // for false.
        msg.WriteDate((byte)(IsReady ? 1 : 0));
        msg.WriteDate(Slot);
        msg.WriteDate(Gold);
        msg.WriteDate(Penalty);
        _writeString(msg, Nickname);
        msg.WriteDate((long)SessionId);
        msg.WriteDate((byte)(IsVisible ? 1 : 0));
        msg.WriteDate((byte)(IsMuted ? 1 : 0));
        msg.WriteDate((long)Timestamp);
        msg.WriteDate(Region);
        msg.WriteDate((byte)(IsPinned ? 1 : 0));
        msg.WriteDate(Bonus);
        msg.WriteDate(Revision);
        msg.WriteDate((long)OwnerId);
        // IsLocked and IsActive are two separate bytes, written one after the other rather than
        // packed into one.
        msg.WriteDate((byte)(IsLocked ? 1 : 0));
        msg.WriteDate((byte)(IsActive ? 1 : 0));
        _writeString(msg, Tag);
        msg.WriteDate(Duration);
        msg.WriteDate(Faction);
        msg.WriteDate(StartTime);
    }

    protected override void _decode(CDSMessageData msg)
    {
        Level = msg.ReadUInt16();
        Rank = msg.ReadInt16();
        Experience = msg.ReadInt32();
        MapId = msg.ReadUInt16();
        Title = _readString(msg);
        AccountId = msg.ReadUInt64();
        ChannelType = msg.ReadInt16();
        // The byte becomes a bool by a test against zero, so any nonzero value counts as true, not
        // only 1.
        IsReady = msg.ReadByte() != 0;
        Slot = msg.ReadUInt16();
        Gold = msg.ReadInt32();
        Penalty = msg.ReadInt16();
        Nickname = _readString(msg);
        SessionId = msg.ReadUInt64();
        IsVisible = msg.ReadByte() != 0;
        IsMuted = msg.ReadByte() != 0;
        Timestamp = msg.ReadUInt64();
        Region = msg.ReadUInt16();
        IsPinned = msg.ReadByte() != 0;
        Bonus = msg.ReadInt16();
        Revision = msg.ReadUInt32();
        OwnerId = msg.ReadUInt64();
        IsLocked = msg.ReadByte() != 0;
        IsActive = msg.ReadByte() != 0;
        // Tag is the last string. Duration, Faction and StartTime come after it and are read only
        // once _readString has consumed it.
        Tag = _readString(msg);
        Duration = msg.ReadInt64();
        Faction = msg.ReadInt16();
        StartTime = msg.ReadInt64();
    }
}
