/*
 * Serializes game network messages: each class here derives from CDSMessageBody, fixes its command
 * pair in the constructor, and overrides _encode and _decode to move its public fields to and from
 * a CDSMessageData stream. The wire layout is set only by the order of the WriteDate and
 * _writeString calls in _encode, which _decode reads back in the same order with the same widths.
 * That order does not follow the field declarations, so a field added, removed or moved in one
 * method must change in the other at the same place. Otherwise every later read is misaligned.
 */
using UnityEngine;

/// <summary>
/// Profile message with command 1018 and sub-command 7. Its fields start at fixed nonzero defaults,
/// so an instance encoded without being filled in still sends those values, e.g. Level 211 and Tier
/// 74.
/// </summary>
public class PlayerProfile : CDSMessageBody {
    public bool IsActive;
    public int Level = 211;
    public short Rank = 120;
    public ulong field_data_seq = 136ul;
    public short Vitality = 209;
    public long Gold = 143L;
    public short field_list_num = 13;
    public ulong Experience = 157ul;
    public ulong field_price_max = 176ul;
    public short Category = 99;
    public uint Flags = 176u;
    public short Priority = 68;
    public ulong SessionId = 228ul;
    public short Weight = 36;
    public ushort Quantity = 55;
    public string field_name = string.Empty;
    public ushort Tier = 74;

    /// <summary>
    /// The cmd and sCmd pair is set here, so each new instance carries its identifiers before
    /// _encode is called.
    /// </summary>
    public PlayerProfile() {
        cmd = 1018;
        sCmd = 7;
    }
    /// <summary>
    /// Writes the fields in wire order; uid and token are not read in this body. The single string,
    /// field_name, sits between Quantity and Tier, so Tier is found only after the string has been
    /// read back in full.
    /// </summary>
    protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0) {
        msg.WriteDate(Level);
        msg.WriteDate(Rank);
        // These ulong fields go out as a signed 64-bit write of the same eight bytes, while
        // _decode reads them back with ReadUInt64.
        msg.WriteDate((long)field_data_seq);
        msg.WriteDate(Vitality);
        msg.WriteDate(Gold);
        // The bool goes out as one byte, 1 for true and 0 for false.
        msg.WriteDate((byte)(IsActive ? 1 : 0));
        msg.WriteDate(field_list_num);
        msg.WriteDate((long)Experience);
        msg.WriteDate((long)field_price_max);
        msg.WriteDate(Category);
        msg.WriteDate(Flags);
        msg.WriteDate(Priority);
        // The cast is unchecked by default in C#, so a SessionId of 18446744073709551615 becomes
        // -1 as a long, and ReadUInt64 turns those bytes back into the original value.
        msg.WriteDate((long)SessionId);
        msg.WriteDate(Weight);
        msg.WriteDate(Quantity);
        _writeString(msg, field_name);
        msg.WriteDate(Tier);
    }

    /// <summary>
    /// Reads in exactly the order and types _encode wrote, overwriting every field, including the
    /// defaults.
    /// </summary>
    protected override void _decode(CDSMessageData msg) {
        Level = msg.ReadInt32();
        Rank = msg.ReadInt16();
        field_data_seq = msg.ReadUInt64();
        Vitality = msg.ReadInt16();
        Gold = msg.ReadInt64();
        // Any nonzero byte counts as true, so a 2 decodes to true just like a 1.
        IsActive = msg.ReadByte() != 0;
        field_list_num = msg.ReadInt16();
        Experience = msg.ReadUInt64();
        field_price_max = msg.ReadUInt64();
        Category = msg.ReadInt16();
        Flags = msg.ReadUInt32();
        Priority = msg.ReadInt16();
        SessionId = msg.ReadUInt64();
        Weight = msg.ReadInt16();
        Quantity = msg.ReadUInt16();
        field_name = _readString(msg);
        Tier = msg.ReadUInt16();
    }
}

/// <summary>
/// Inventory message with command 1006 and sub-command 8. It carries two strings, ItemName early
/// and Description near the end, with IsLocked sent as a byte just before Description.
/// </summary>
public class InventoryUpdate : CDSMessageBody {
    public bool IsLocked;
    public short Durability = 61;
    public uint Stock = 77u;
    public int SlotIndex = 169;
    public string ItemName = string.Empty;
    public long Price = 138L;
    public ulong ItemId = 105ul;
    public int Amount = 166;
    public short Grade = 41;
    public ushort PosX = 31;
    public ushort PosY = 26;
    public int Cooldown = 180;
    public short Rarity = 21;
    public string Description = string.Empty;
    public short Order = 40;

    public InventoryUpdate() {
        cmd = 1006;
        sCmd = 8;
    }
    /// <summary>
    /// ItemName is the fourth value, so Price and every later field depend on _readString consuming
    /// exactly what _writeString produced.
    /// </summary>
    protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0) {
        msg.WriteDate(Durability);
        msg.WriteDate(Stock);
        msg.WriteDate(SlotIndex);
        _writeString(msg, ItemName);
        msg.WriteDate(Price);
        // ItemId goes out as the long with the same eight bytes.
        msg.WriteDate((long)ItemId);
        msg.WriteDate(Amount);
        msg.WriteDate(Grade);
        msg.WriteDate(PosX);
        msg.WriteDate(PosY);
        msg.WriteDate(Cooldown);
        msg.WriteDate(Rarity);
        // IsLocked is declared first but goes out thirteenth, just before Description.
        msg.WriteDate((byte)(IsLocked ? 1 : 0));
        _writeString(msg, Description);
        msg.WriteDate(Order);
    }

    /// <summary>
    /// Mirrors _encode step by step; Order is read last, after the second string.
    /// </summary>
    protected override void _decode(CDSMessageData msg) {
        Durability = msg.ReadInt16();
        Stock = msg.ReadUInt32();
        SlotIndex = msg.ReadInt32();
        ItemName = _readString(msg);
        Price = msg.ReadInt64();
        ItemId = msg.ReadUInt64();
        Amount = msg.ReadInt32();
        Grade = msg.ReadInt16();
        PosX = msg.ReadUInt16();
        PosY = msg.ReadUInt16();
        Cooldown = msg.ReadInt32();
        Rarity = msg.ReadInt16();
        IsLocked = msg.ReadByte() != 0;
        Description = _readString(msg);
        Order = msg.ReadInt16();
    }
}

/// <summary>
/// Record message with command 1005 and sub-command 19, holding three strings and two bools sent as
/// bytes. Its field_data_seq is a uint, unlike PlayerProfile's ulong of the same name, so each
/// class's own reads decide the width.
/// </summary>
public class MSG_S2CItemRecord : CDSMessageBody {
    public bool field_unknow3;
    public bool IsRanked;
    public short Kills = 120;
    public short Deaths = 50;
    public short field_state = 16;
    public int Score = 218;
    public string MapName = string.Empty;
    public ushort Team = 4;
    public uint field_data_seq = 80u;
    public short field_id0 = 244;
    public int Damage = 143;
    public string Comment = string.Empty;
    public int Healing = 156;
    public ulong ReplayId = 187ul;
    public ushort Placement = 62;
    public string RegionName = string.Empty;
    public ushort Level = 62;
    public int field_timestamp = 230;
    public short field_quality = 214;
    public ulong MatchId = 251ul;
    public ushort field_state2 = 173;
    public ulong field_price_one = 133ul;
    public uint Rating = 163u;
    public ulong field_price_sum = 232ul;

    public MSG_S2CItemRecord() {
        cmd = 1005;
        sCmd = 19;
    }
    /// <summary>
    /// Writes field_unknow3 as the third value and IsRanked much later, between field_state2 and
    /// field_price_one, so the two flags are not next to each other on the wire.
    /// </summary>
    protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0) {
        msg.WriteDate(Kills);
        msg.WriteDate(Deaths);
        msg.WriteDate((byte)(field_unknow3 ? 1 : 0));
        msg.WriteDate(field_state);
        msg.WriteDate(Score);
        _writeString(msg, MapName);
        msg.WriteDate(Team);
        // field_data_seq is a uint, so it is written without a cast and read back with ReadUInt32.
        msg.WriteDate(field_data_seq);
        msg.WriteDate(field_id0);
        msg.WriteDate(Damage);
        _writeString(msg, Comment);
        msg.WriteDate(Healing);
        // ReplayId, MatchId, field_price_one and field_price_sum go out as the long with the same
        // eight bytes.
        msg.WriteDate((long)ReplayId);
        msg.WriteDate(Placement);
        _writeString(msg, RegionName);
        msg.WriteDate(Level);
        msg.WriteDate(field_timestamp);
        msg.WriteDate(field_quality);
        msg.WriteDate((long)MatchId);
        msg.WriteDate(field_state2);
        msg.WriteDate((byte)(IsRanked ? 1 : 0));
        msg.WriteDate((long)field_price_one);
        msg.WriteDate(Rating);
        msg.WriteDate((long)field_price_sum);
    }

    /// <summary>
    /// Reads the three strings MapName, Comment and RegionName at the same places _encode wrote
    /// them; the 64-bit fields use ReadUInt64 to restore their unsigned values.
    /// </summary>
    protected override void _decode(CDSMessageData msg) {
        Kills = msg.ReadInt16();
        Deaths = msg.ReadInt16();
        field_unknow3 = msg.ReadByte() != 0;
        field_state = msg.ReadInt16();
        Score = msg.ReadInt32();
        MapName = _readString(msg);
        Team = msg.ReadUInt16();
        field_data_seq = msg.ReadUInt32();
        field_id0 = msg.ReadInt16();
        Damage = msg.ReadInt32();
        Comment = _readString(msg);
        Healing = msg.ReadInt32();
        ReplayId = msg.ReadUInt64();
        Placement = msg.ReadUInt16();
        RegionName = _readString(msg);
        Level = msg.ReadUInt16();
        field_timestamp = msg.ReadInt32();
        field_quality = msg.ReadInt16();
        MatchId = msg.ReadUInt64();
        field_state2 = msg.ReadUInt16();
        IsRanked = msg.ReadByte() != 0;
        field_price_one = msg.ReadUInt64();
        Rating = msg.ReadUInt32();
        field_price_sum = msg.ReadUInt64();
    }
}

/// <summary>
/// Chat message with command 1008 and sub-command 15, carrying three strings: sender name, target
/// name and content.
/// </summary>
public class ChatMessage : CDSMessageBody {
    public bool IsMuted;
    /// <summary>
    /// Timestamp has no initializer, so it stays 0 unless it is set; it is declared second but
    /// travels last.
    /// </summary>
    public long Timestamp;
    public string field_senderName = string.Empty;
    public long field_senderId = 217L;
    public int ChannelId = 106;
    public long TargetId = 167L;
    public string TargetName = string.Empty;
    public ulong MessageId = 83ul;
    public int field_sequence = 14;
    public long SentAt = 182L;
    public ulong GroupId = 191ul;
    public ulong Flags = 2ul;
    public ushort field_kind = 216;
    public ulong ReplyToId = 104ul;
    public long field_editedAt = 46L;
    public short Channel = 72;
    public ulong OwnerId = 83ul;
    public string field_content = string.Empty;
    public int Color = 112;
    public ushort Font = 238;
    public long field_expiresAt = 215L;
    public ushort Rank = 95;

    public ChatMessage() {
        cmd = 1008;
        sCmd = 15;
    }
    /// <summary>
    /// The stream opens with a string, so even the first fixed-width field, field_senderId, depends
    /// on how long field_senderName was.
    /// </summary>
    protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0) {
        _writeString(msg, field_senderName);
        msg.WriteDate(field_senderId);
        msg.WriteDate(ChannelId);
        msg.WriteDate(TargetId);
        _writeString(msg, TargetName);
        // MessageId, GroupId, Flags, ReplyToId and OwnerId go out as the long with the same eight
        // bytes.
        msg.WriteDate((long)MessageId);
        msg.WriteDate(field_sequence);
        msg.WriteDate(SentAt);
        msg.WriteDate((long)GroupId);
        // IsMuted goes out as one byte between GroupId and Flags.
        msg.WriteDate((byte)(IsMuted ? 1 : 0));
        msg.WriteDate((long)Flags);
        msg.WriteDate(field_kind);
        msg.WriteDate((long)ReplyToId);
        msg.WriteDate(field_editedAt);
        msg.WriteDate(Channel);
        msg.WriteDate((long)OwnerId);
        _writeString(msg, field_content);
        msg.WriteDate(Color);
        msg.WriteDate(Font);
        msg.WriteDate(field_expiresAt);
        msg.WriteDate(Rank);
        // Timestamp is the final value, so a shorter stream cuts off this field before any other.
        msg.WriteDate(Timestamp);
    }

    /// <summary>
    /// Follows _encode's order; Flags here is a ulong and is read with ReadUInt64, whereas
    /// PlayerProfile's Flags is a uint.
    /// </summary>
    protected override void _decode(CDSMessageData msg) {
        field_senderName = _readString(msg);
        field_senderId = msg.ReadInt64();
        ChannelId = msg.ReadInt32();
        TargetId = msg.ReadInt64();
        TargetName = _readString(msg);
        MessageId = msg.ReadUInt64();
        field_sequence = msg.ReadInt32();
        SentAt = msg.ReadInt64();
        GroupId = msg.ReadUInt64();
        IsMuted = msg.ReadByte() != 0;
        Flags = msg.ReadUInt64();
        field_kind = msg.ReadUInt16();
        ReplyToId = msg.ReadUInt64();
        field_editedAt = msg.ReadInt64();
        Channel = msg.ReadInt16();
        OwnerId = msg.ReadUInt64();
        field_content = _readString(msg);
        Color = msg.ReadInt32();
        Font = msg.ReadUInt16();
        field_expiresAt = msg.ReadInt64();
        Rank = msg.ReadUInt16();
        Timestamp = msg.ReadInt64();
    }
}

/// <summary>
/// List record message with command 1004 and sub-command 23. It sends two bools as bytes and two
/// strings, Motto and Description, among mostly 64-bit fields.
/// </summary>
public class MSG_C2SListRecord : CDSMessageBody {
    /// <summary>
    /// The first of two bools; it goes out as the fourth value, after LeaderId.
    /// </summary>
    public bool quanshen;
    public bool IsPublic;
    public ulong field_quality = 221ul;
    public long field_unknow62 = 128L;
    public long LeaderId = 69L;
    public ulong field_searchW = 196ul;
    public ushort field_field50 = 55;
    public string Motto = string.Empty;
    public ulong field_price_sum = 230ul;
    public ulong HallId = 152ul;
    public short field_num3 = 120;
    public int MemberCount = 219;
    public ulong field_name = 46ul;
    public uint Emblem = 168u;
    public uint Banner = 230u;
    public long Funds = 79L;
    public ulong ChannelId = 115ul;
    public string Description = string.Empty;
    public int Level = 52;
    public short field_num5 = 209;
    public ulong field_price_max = 130ul;
    public uint Reputation = 248u;
    public ulong field_num = 252ul;
    public short field_searchName = 81;

    public MSG_C2SListRecord() {
        cmd = 1004;
        sCmd = 23;
    }
    protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0) {
        // Seven ulong fields here go out as the long with the same eight bytes, including
        // field_name, which is numeric despite its name.
        msg.WriteDate((long)field_quality);
        msg.WriteDate(field_unknow62);
        msg.WriteDate(LeaderId);
        msg.WriteDate((byte)(quanshen ? 1 : 0));
        msg.WriteDate((long)field_searchW);
        msg.WriteDate(field_field50);
        _writeString(msg, Motto);
        msg.WriteDate((long)field_price_sum);
        msg.WriteDate((long)HallId);
        // IsPublic is written between HallId and field_num3, far from quanshen.
        msg.WriteDate((byte)(IsPublic ? 1 : 0));
        msg.WriteDate(field_num3);
        msg.WriteDate(MemberCount);
        msg.WriteDate((long)field_name);
        msg.WriteDate(Emblem);
        msg.WriteDate(Banner);
        msg.WriteDate(Funds);
        msg.WriteDate((long)ChannelId);
        _writeString(msg, Description);
        msg.WriteDate(Level);
        msg.WriteDate(field_num5);
        msg.WriteDate((long)field_price_max);
        msg.WriteDate(Reputation);
        msg.WriteDate((long)field_num);
        msg.WriteDate(field_searchName);
    }

    /// <summary>
    /// Reads back in _encode's order; the 64-bit fields read with ReadUInt64 get back the unsigned
    /// values that were written as long.
    /// </summary>
    protected override void _decode(CDSMessageData msg) {
        field_quality = msg.ReadUInt64();
        field_unknow62 = msg.ReadInt64();
        LeaderId = msg.ReadInt64();
        quanshen = msg.ReadByte() != 0;
        field_searchW = msg.ReadUInt64();
        field_field50 = msg.ReadUInt16();
        Motto = _readString(msg);
        field_price_sum = msg.ReadUInt64();
        HallId = msg.ReadUInt64();
        IsPublic = msg.ReadByte() != 0;
        field_num3 = msg.ReadInt16();
        MemberCount = msg.ReadInt32();
        field_name = msg.ReadUInt64();
        Emblem = msg.ReadUInt32();
        Banner = msg.ReadUInt32();
        Funds = msg.ReadInt64();
        ChannelId = msg.ReadUInt64();
        Description = _readString(msg);
        Level = msg.ReadInt32();
        field_num5 = msg.ReadInt16();
        field_price_max = msg.ReadUInt64();
        Reputation = msg.ReadUInt32();
        field_num = msg.ReadUInt64();
        // field_searchName is a short read last, so it is the only value after field_num.
        field_searchName = msg.ReadInt16();
    }
}
