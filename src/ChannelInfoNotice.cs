/*
 * Defines a message body of seventeen fields, two of them strings, that _encode writes and _decode
 * reads in one identical order. The constructor sets cmd to 1008 and sCmd to 8. The stream carries
 * no field names or tags, so the position of each read alone decides which field it fills.
 */
using System;

public class ChannelInfoNotice : CDSMessageBody {
    public string Caption = string.Empty;
    public UInt32 Flags = 34;
    public Int16 Priority = 133;
    public UInt16 Channel = 80;
    public UInt32 Mask = 183;
    public Int16 user_id = 106;
    public UInt32 lib_version = 121;
    public Int64 Balance = 214;
    public Int32 Quota = 146;
    public UInt64 Key = 235;
    public UInt32 swim = 65;
    public Int16 Phase = 100;
    public UInt32 Checksum = 242;
    public Int32 reserved2 = 71;
    public string Alias = string.Empty;
    public Int64 Duration = 143;
    public Int16 Stage = 24;

    public ChannelInfoNotice() {
        cmd = 1008;
        sCmd = 8;
    }

    protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0) {

        _writeString(msg, Caption);
        msg.WriteDate(Flags);
        // Priority and Channel are both sixteen bits wide. Swapping their order on one side only
        // would not misalign later fields, but it would silently exchange their values.
        msg.WriteDate(Priority);
        msg.WriteDate(Channel);
        msg.WriteDate(Mask);
        msg.WriteDate(user_id);
        msg.WriteDate(lib_version);
        msg.WriteDate(Balance);
        msg.WriteDate(Quota);
        // Key is UInt64 sent as the Int64 with the same eight bytes.
        msg.WriteDate((long)Key);
        msg.WriteDate(swim);
        msg.WriteDate(Phase);
        msg.WriteDate(Checksum);
        msg.WriteDate(reserved2);
        _writeString(msg, Alias);
        msg.WriteDate(Duration);
        msg.WriteDate(Stage);
    }

    protected override void _decode(CDSMessageData msg) {
        Caption = _readString(msg);
        Flags = msg.ReadUInt32();
        Priority = msg.ReadInt16();
        Channel = msg.ReadUInt16();
        Mask = msg.ReadUInt32();
        user_id = msg.ReadInt16();
        lib_version = msg.ReadUInt32();
        Balance = msg.ReadInt64();
        Quota = msg.ReadInt32();
        // ReadUInt64 turns the eight bytes written from (long)Key back into the original value;
        // for example, Key = 18446744073709551615 is written as -1 and read back as
        // 18446744073709551615.
        Key = msg.ReadUInt64();
        swim = msg.ReadUInt32();
        Phase = msg.ReadInt16();
        Checksum = msg.ReadUInt32();
        reserved2 = msg.ReadInt32();
        Alias = _readString(msg);
        Duration = msg.ReadInt64();
        Stage = msg.ReadInt16();
    }
}
