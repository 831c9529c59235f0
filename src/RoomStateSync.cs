/*
 * Carries a body of twenty-two fields that _encode writes and _decode reads in the same order,
 * with cmd 1008 and sCmd 13 set by the constructor. ChannelInfoNotice also uses cmd 1008 but has
 * sCmd 8, so only sCmd tells these two bodies apart.
 */
using System;

public class RoomStateSync : CDSMessageBody {
    public bool IsHidden;
    public bool IsPinned;
    public bool noauto;

    public UInt64 RoomId = 22;

    public UInt32 Capacity = 166;

    public Int16 MaxPlayers = 119;

    public Int64 force_tag = 248;

    public Int16 Turn = 159;

    public Int32 Round = 189;

    public UInt64 angle = 144;

    public UInt64 Token = 218;

    public Int16 Mode = 231;

    public string room_name = string.Empty;

    public UInt16 Rating = 54;

    public string Greeting = string.Empty;

    public Int32 Threshold = 165;

    public Int32 lib_version = 195;

    public Int16 Sequence = 207;

    public UInt16 Zone = 130;

    public UInt32 Epoch = 190;

    public Int16 user_id = 204;

    public UInt32 Origin = 30;

    public RoomStateSync() {
        cmd = 1008;
        sCmd = 13;
    }

    /// <summary>
    /// RoomId, angle and Token are UInt64 written as the Int64 with the same eight bytes.
    /// </summary>
    protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0) {

        msg.WriteDate((long)RoomId);
        msg.WriteDate(Capacity);
        msg.WriteDate(MaxPlayers);
        msg.WriteDate(force_tag);
        // IsHidden, IsPinned and noauto are each one byte placed between numeric fields, with 1
        // for true and 0 for false.
        msg.WriteDate((byte)((IsHidden) ? 1 : 0));
        msg.WriteDate(Turn);
        msg.WriteDate(Round);
        msg.WriteDate((byte)((IsPinned) ? 1 : 0));
        msg.WriteDate((long)angle);
        msg.WriteDate((long)Token);
        msg.WriteDate(Mode);
        // room_name and Greeting are the only strings, and their reads in _decode must fall at the
        // same positions, after Mode and after Rating.
        _writeString(msg, room_name);
        msg.WriteDate(Rating);
        _writeString(msg, Greeting);
        msg.WriteDate((byte)((noauto) ? 1 : 0));
        msg.WriteDate(Threshold);
        msg.WriteDate(lib_version);
        msg.WriteDate(Sequence);
        msg.WriteDate(Zone);
        msg.WriteDate(Epoch);
        msg.WriteDate(user_id);
        msg.WriteDate(Origin);
    }

    protected override void _decode(CDSMessageData msg) {
        // Decoding reads strictly in write order with no tags, so a missing or extra read anywhere
        // shifts every later field. The three UInt64 reads restore the values that were cast to
        // long on write.
        RoomId = msg.ReadUInt64();
        Capacity = msg.ReadUInt32();
        MaxPlayers = msg.ReadInt16();
        force_tag = msg.ReadInt64();
        IsHidden = (msg.ReadByte() == 0) ? false : true;
        Turn = msg.ReadInt16();
        Round = msg.ReadInt32();
        IsPinned = (msg.ReadByte() == 0) ? false : true;
        angle = msg.ReadUInt64();
        Token = msg.ReadUInt64();
        Mode = msg.ReadInt16();
        room_name = _readString(msg);
        Rating = msg.ReadUInt16();
        Greeting = _readString(msg);
        noauto = (msg.ReadByte() == 0) ? false : true;
        Threshold = msg.ReadInt32();
        lib_version = msg.ReadInt32();
        Sequence = msg.ReadInt16();
        Zone = msg.ReadUInt16();
        Epoch = msg.ReadUInt32();
        user_id = msg.ReadInt16();
        Origin = msg.ReadUInt32();
    }
}
