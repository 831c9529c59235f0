/*
 * Holds a message body that _encode writes and _decode reads field by field in matching order,
 * starting with the Note string and ending with Pivot. The constructor sets cmd to 1004 and sCmd
 * to 12.
 */
using System;

public class MailboxStatus : CDSMessageBody {
    public bool IsConfirmed;
    public string Note = string.Empty;
    public Int32 viplevel = 120;
    public UInt32 Mark = 98;
    public UInt16 fishId = 193;
    public UInt16 Grade = 251;
    public UInt64 Target = 43;
    public UInt64 Anchor = 169;
    public UInt64 Horizon = 255;
    public UInt16 Lane2 = 165;
    public UInt16 Layer = 178;
    public UInt64 Pivot = 198;

    public MailboxStatus() {
        cmd = 1004;
        sCmd = 12;
    }

    /// <summary>
    /// Target, Anchor, Horizon and Pivot are UInt64 sent as the Int64 with the same eight bytes.
    /// </summary>
    protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0) {

        _writeString(msg, Note);
        msg.WriteDate(viplevel);
        msg.WriteDate(Mark);
        msg.WriteDate(fishId);
        msg.WriteDate(Grade);
        // IsConfirmed is a single byte, 1 or 0, placed between Grade and Target; _decode reads it
        // at the same spot and treats any nonzero value as true.
        msg.WriteDate((byte)((IsConfirmed) ? 1 : 0));
        msg.WriteDate((long)Target);
        msg.WriteDate((long)Anchor);
        msg.WriteDate((long)Horizon);
        msg.WriteDate(Lane2);
        msg.WriteDate(Layer);
        msg.WriteDate((long)Pivot);
    }

    protected override void _decode(CDSMessageData msg) {
        Note = _readString(msg);
        viplevel = msg.ReadInt32();
        Mark = msg.ReadUInt32();
        fishId = msg.ReadUInt16();
        Grade = msg.ReadUInt16();
        IsConfirmed = (msg.ReadByte() == 0) ? false : true;
        // The four UInt64 reads get back the values that were written through long casts, because
        // the cast keeps all eight bytes; a Target of 9223372036854775808 is written as
        // -9223372036854775808 and read back as 9223372036854775808.
        Target = msg.ReadUInt64();
        Anchor = msg.ReadUInt64();
        Horizon = msg.ReadUInt64();
        Lane2 = msg.ReadUInt16();
        Layer = msg.ReadUInt16();
        Pivot = msg.ReadUInt64();
    }
}
