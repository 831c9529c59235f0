/// <summary>
/// Carries a fixed set of numeric and flag fields for one reply, and turns them to and from a
/// CDSMessageData stream through the _encode and _decode overrides of CDSMessageBody. The two
/// methods walk the fields in the same order, and each field is read back with the Read call that
/// matches the type it was written as. Any field added, removed or moved must change both methods
/// together, or every later field is misread.
/// </summary>
public class InventorySyncReply : CDSMessageBody
{

    public bool IsHidden;
    public long Expiry = 254;
    public bool IsUnlocked;
    public uint Gems = 123;
    public uint Coins = 20;
    public ushort Chapter = 244;
    public ulong Guild = 1;
    public uint Kills = 53;
    public short PlayerLevel = 97;
    public short Country = 215;
    public ulong Clan = 154;
    public ushort HeroId = 57;
    public long HeroUid = 251;
    public short Hp = 153;
    public short Mp = 216;
    public uint Armor = 15;
    public short Standing = 251;
    public ulong Pool = 180;
    public uint Stock = 102;
    public ulong Cap = 5;
    public bool IsFlagged;
    public ulong Reserve = 19;

    public InventorySyncReply()
    {
        // The constructor fixes the command pair to 1012 and 22. MatchResultReply and
        // RoomStateReply use the same cmd, so sCmd is what tells these replies apart.
        cmd = 1012;
        sCmd = 22;
    }

    protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
    {
        // Each bool is sent as one byte, with 1 for true and 0 for false.
        msg.WriteDate((byte)(IsHidden ? 1 : 0));
        msg.WriteDate(Expiry);
        msg.WriteDate((byte)(IsUnlocked ? 1 : 0));
        msg.WriteDate(Gems);
        msg.WriteDate(Coins);
        msg.WriteDate(Chapter);
        // A ulong goes out as the long with the same eight bytes. Guild, Clan, Pool, Cap and
        // Reserve all go this way.
        msg.WriteDate((long)Guild);
        msg.WriteDate(Kills);
        msg.WriteDate(PlayerLevel);
        msg.WriteDate(Country);
        msg.WriteDate((long)Clan);
        msg.WriteDate(HeroId);
        msg.WriteDate(HeroUid);
        msg.WriteDate(Hp);
        msg.WriteDate(Mp);
        msg.WriteDate(Armor);
        msg.WriteDate(Standing);
        msg.WriteDate((long)Pool);
        msg.WriteDate(Stock);
        msg.WriteDate((long)Cap);
        msg.WriteDate((byte)(IsFlagged ? 1 : 0));
        msg.WriteDate((long)Reserve);
    }

    protected override void _decode(CDSMessageData msg)
    {
        // Any nonzero byte reads as true, so a byte of 2 still gives IsHidden = true. Only 0 gives
        // false.
        IsHidden = msg.ReadByte() != 0;
        Expiry = msg.ReadInt64();
        IsUnlocked = msg.ReadByte() != 0;
        Gems = msg.ReadUInt32();
        Coins = msg.ReadUInt32();
        Chapter = msg.ReadUInt16();
        // Guild is read with ReadUInt64, so the same eight bytes return the original unsigned
        // value. For example, ulong.MaxValue goes out as -1 and comes back as ulong.MaxValue.
        Guild = msg.ReadUInt64();
        Kills = msg.ReadUInt32();
        PlayerLevel = msg.ReadInt16();
        Country = msg.ReadInt16();
        Clan = msg.ReadUInt64();
        HeroId = msg.ReadUInt16();
        HeroUid = msg.ReadInt64();
        Hp = msg.ReadInt16();
        Mp = msg.ReadInt16();
        Armor = msg.ReadUInt32();
        Standing = msg.ReadInt16();
        Pool = msg.ReadUInt64();
        Stock = msg.ReadUInt32();
        Cap = msg.ReadUInt64();
        IsFlagged = msg.ReadByte() != 0;
        Reserve = msg.ReadUInt64();
    }
}
