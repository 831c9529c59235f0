/*
 * Encodes and decodes a body of twenty-three fields in one fixed order, with cmd 1007 and sCmd 23
 * set by the constructor. Four booleans are scattered through the stream as single bytes. Three
 * UInt64 fields travel as the Int64 with the same bits. The field defaults apply only until
 * _decode overwrites them.
 */
using System;

public class PlayerProfileSync : CDSMessageBody {
    public bool auto_room;
    public bool IsVerified;
    public bool IsPremium;
    public bool IsBanned = false;
    public UInt16 Level = 106;
    public UInt64 user_resource_id_l = 30;
    public Int64 Gold = 159;
    public Int32 Experience = 146;
    public UInt64 uid = 237;
    public string Nickname = string.Empty;
    /// <summary>
    /// friend_relation defaults to 1, written as a sixteen-digit hexadecimal Int64 literal.
    /// </summary>
    public Int64 friend_relation = 0x0000000000000001;
    public Int16 Rank = 106;
    public Int64 Diamonds = 55;
    public string Signature = string.Empty;
    public UInt16 Stamina = 81;
    public Int16 VipTier = 126;
    public UInt32 Score = 201;
    public Int64 Points = 175;
    public UInt32 Wins = 34;
    public UInt64 fish_resource_id_l = 9;
    public UInt16 Slot = 252;
    public int Attack = 165;
    public int Defense = 168;

    public PlayerProfileSync() {
        cmd = 1007;
        sCmd = 23;
    }

    protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0) {

        msg.WriteDate(Level);
        msg.WriteDate((byte)((auto_room) ? 1 : 0));
        // UInt64 fields go out as the Int64 with the same eight bytes.
        msg.WriteDate((long)user_resource_id_l);
        msg.WriteDate(Gold);
        msg.WriteDate(Experience);
        // The this qualifier is required here because the int parameter uid of _encode hides the
        // UInt64 field of the same name; a bare uid would write the parameter instead of the
        // field.
        msg.WriteDate((long)this.uid);
        _writeString(msg, Nickname);
        msg.WriteDate(friend_relation);
        msg.WriteDate(Rank);
        msg.WriteDate(Diamonds);
        _writeString(msg, Signature);
        msg.WriteDate(Stamina);
        msg.WriteDate((byte)((IsVerified) ? 1 : 0));
        msg.WriteDate(VipTier);
        msg.WriteDate(Score);
        msg.WriteDate(Points);
        msg.WriteDate(Wins);
        msg.WriteDate((byte)((IsPremium) ? 1 : 0));
        // IsPremium and IsBanned are adjacent bytes, and _decode reads them in this same order.
        // Swapping them on one side only would exchange their values without breaking alignment.
        msg.WriteDate((byte)((IsBanned) ? 1 : 0));
        msg.WriteDate((long)fish_resource_id_l);
        msg.WriteDate(Slot);
        msg.WriteDate(Attack);
        msg.WriteDate(Defense);
    }

    protected override void _decode(CDSMessageData msg) {
        Level = msg.ReadUInt16();
        auto_room = (msg.ReadByte() == 0) ? false : true;
        user_resource_id_l = msg.ReadUInt64();
        Gold = msg.ReadInt64();
        Experience = msg.ReadInt32();
        uid = msg.ReadUInt64();
        Nickname = _readString(msg);
        friend_relation = msg.ReadInt64();
        Rank = msg.ReadInt16();
        Diamonds = msg.ReadInt64();
        Signature = _readString(msg);
        Stamina = msg.ReadUInt16();
        IsVerified = (msg.ReadByte() == 0) ? false : true;
        VipTier = msg.ReadInt16();
        Score = msg.ReadUInt32();
        Points = msg.ReadInt64();
        Wins = msg.ReadUInt32();
        IsPremium = (msg.ReadByte() == 0) ? false : true;
        // IsBanned starts as false, but this read replaces it with whatever byte arrives, and any
        // nonzero value means true.
        IsBanned = (msg.ReadByte() == 0) ? false : true;
        fish_resource_id_l = msg.ReadUInt64();
        Slot = msg.ReadUInt16();
        Attack = msg.ReadInt32();
        Defense = msg.ReadInt32();
    }
}
