/*
 * Writes a reply holding match figures, two text fields and four flags into CDSMessageData, and
 * reads it back, through the CDSMessageBody _encode and _decode hooks. Strings go through the base
 * helpers _writeString and _readString. Numbers use the WriteDate overload picked by each field's
 * static type, and _decode reads each one with the matching Read method. The flags are spread
 * among the numbers rather than grouped, so _decode must mirror _encode field by field.
 */
using System;

public class MatchResultReply : CDSMessageBody
{

    public bool IsRanked;
    public bool IsSpectator;
    public bool IsPromoted;
    public bool IsAway;
    public ulong MatchId = 44;
    public int Round = 165;
    public ulong Seed = 172;
    public int Wave = 200;
    public ushort Mode = 224;
    public string Map = string.Empty;
    public int Difficulty = 152;
    public long Merit = 208;
    public string Host = string.Empty;
    public uint Version = 178;
    public int Streak = 59;
    public ulong Progress = 53;
    public ulong Token = 133;
    public long Score = 136;
    public long Reward = 125;
    public uint TotalDamage = 91;
    public short NameIndex = 237;
    public long Bounty = 246;
    public uint Rank = 104;
    public uint Tier = 177;
    public ulong Window = 11;
    public long ComboId = 149;
    public ulong Bucket = 63;
    public long Limit = 121;
    public ulong Quota = 78;
    public int Capacity = 16;

    public MatchResultReply()
    {
        // Command 1012 with sub-command 2 marks this body. The inventory and room replies use the
        // same cmd and differ only in sCmd.
        cmd = 1012;
        sCmd = 2;
    }

    protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
    {
        // Unsigned 64-bit values go out as the signed longs with the same eight bytes. This applies
        // to MatchId, Seed, Progress, Token, Window, Bucket and Quota.
        msg.WriteDate((long)MatchId);
        msg.WriteDate(Round);
        msg.WriteDate((long)Seed);
        msg.WriteDate(Wave);
        msg.WriteDate(Mode);
        // Map is written by _writeString rather than a fixed-width WriteDate. The reader must
        // therefore call _readString at exactly this point before it can reach Difficulty.
        _writeString(msg, Map);
        msg.WriteDate(Difficulty);
        // Although all four flags are declared first, IsRanked goes on the wire here, after
        // Difficulty and before Merit.
        msg.WriteDate((byte)(IsRanked ? 1 : 0));
        msg.WriteDate(Merit);
        _writeString(msg, Host);
        msg.WriteDate(Version);
        msg.WriteDate(Streak);
        msg.WriteDate((long)Progress);
        msg.WriteDate((long)Token);
        msg.WriteDate((byte)(IsSpectator ? 1 : 0));
        msg.WriteDate(Score);
        msg.WriteDate(Reward);
        msg.WriteDate(TotalDamage);
        msg.WriteDate((byte)(IsPromoted ? 1 : 0));
        msg.WriteDate(NameIndex);
        msg.WriteDate(Bounty);
        msg.WriteDate(Rank);
        msg.WriteDate(Tier);
        msg.WriteDate((long)Window);
        msg.WriteDate((byte)(IsAway ? 1 : 0));
        msg.WriteDate(ComboId);
        msg.WriteDate((long)Bucket);
        msg.WriteDate(Limit);
        msg.WriteDate((long)Quota);
        msg.WriteDate(Capacity);
    }

    protected override void _decode(CDSMessageData msg)
    {
        MatchId = msg.ReadUInt64();
        Round = msg.ReadInt32();
        Seed = msg.ReadUInt64();
        Wave = msg.ReadInt32();
        Mode = msg.ReadUInt16();
        // Map and Host are replaced by whatever _readString returns, which overwrites their
        // string.Empty defaults.
        Map = _readString(msg);
        Difficulty = msg.ReadInt32();
        IsRanked = msg.ReadByte() != 0;
        Merit = msg.ReadInt64();
        Host = _readString(msg);
        Version = msg.ReadUInt32();
        Streak = msg.ReadInt32();
        Progress = msg.ReadUInt64();
        Token = msg.ReadUInt64();
        IsSpectator = msg.ReadByte() != 0;
        Score = msg.ReadInt64();
        Reward = msg.ReadInt64();
        TotalDamage = msg.ReadUInt32();
        IsPromoted = msg.ReadByte() != 0;
        NameIndex = msg.ReadInt16();
        Bounty = msg.ReadInt64();
        Rank = msg.ReadUInt32();
        Tier = msg.ReadUInt32();
        Window = msg.ReadUInt64();
        IsAway = msg.ReadByte() != 0;
        ComboId = msg.ReadInt64();
        Bucket = msg.ReadUInt64();
        Limit = msg.ReadInt64();
        Quota = msg.ReadUInt64();
        // Capacity is the last field, so _decode takes nothing from msg after this int.
        Capacity = msg.ReadInt32();
    }
}
