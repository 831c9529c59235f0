/*
 * Holds one message body whose fields _encode writes and _decode reads back in the same fixed
 * order. The constructor sets the inherited cmd to 1026 and sCmd to 11. The field initializers are
 * only defaults for a new instance, and _decode overwrites every field. The three booleans are not
 * grouped together but sit at separate points in the stream.
 */
using System;

public class CDS_CG_UserLeaveStation_103 : CDSMessageBody {
    public bool IsEnabled;
    public bool IsSilent;
    public bool IsPrivate;
    public string Headline = string.Empty;
    public string imso = string.Empty;
    public Int16 Band = 83;
    public UInt16 Group = 205;
    public UInt32 Generation = 159;
    public Int32 Delay = 197;
    public UInt64 Stamp = 179;
    public UInt64 Nonce = 3;
    public UInt32 lib_version = 150;
    public UInt16 Step = 25;

    public CDS_CG_UserLeaveStation_103() {
        cmd = 1026;
        sCmd = 11;
    }

    protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0) {

        // IsEnabled goes out as a single byte, 1 or 0, and _decode treats any nonzero byte as
        // true.
        msg.WriteDate((byte)((IsEnabled) ? 1 : 0));
        _writeString(msg, Headline);
        _writeString(msg, imso);
        msg.WriteDate(Band);
        msg.WriteDate(Group);
        msg.WriteDate(Generation);
        msg.WriteDate(Delay);
        // Stamp and Nonce are UInt64 written as the Int64 with the same eight bytes.
        msg.WriteDate((long)Stamp);
        msg.WriteDate((long)Nonce);
        msg.WriteDate(lib_version);
        msg.WriteDate((byte)((IsSilent) ? 1 : 0));
        msg.WriteDate(Step);
        msg.WriteDate((byte)((IsPrivate) ? 1 : 0));
    }

    protected override void _decode(CDSMessageData msg) {
        IsEnabled = (msg.ReadByte() == 0) ? false : true;
        Headline = _readString(msg);
        imso = _readString(msg);
        Band = msg.ReadInt16();
        Group = msg.ReadUInt16();
        Generation = msg.ReadUInt32();
        Delay = msg.ReadInt32();
        // ReadUInt64 restores the value that was cast to long on write, since both use the same
        // eight bytes; a Stamp of 18446744073709551615 is sent as -1 and read back unchanged.
        Stamp = msg.ReadUInt64();
        Nonce = msg.ReadUInt64();
        lib_version = msg.ReadUInt32();
        IsSilent = (msg.ReadByte() == 0) ? false : true;
        Step = msg.ReadUInt16();
        IsPrivate = (msg.ReadByte() == 0) ? false : true;
    }
}
