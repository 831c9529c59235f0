/*
 * Serializes a small status record for a CDSMessageBody. _encode writes the title string and the
 * numeric fields in a fixed order, and _decode reads them back in that same order with readers
 * matching each field's declared type.
 */
using System;

public class StatusReportMessage3 : CDSMessageBody
{

    public short Level = 59;
    public short Rank = 30;
    public string Title = String.Empty;
    public uint Gold = 196;
    public uint Experience = 230;
    public ulong Timestamp = 134;
    public uint Energy = 32;
    public ushort Flags = 200;
    public uint Points = 72;
    public int Offset = 119;

    /// <summary>
    /// Sets the inherited cmd and sCmd values that identify this body type.
    /// </summary>
    public StatusReportMessage3()
    {
        this.cmd = 1022;
        this.sCmd = 5;
    }

    protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
    {
        msg.WriteDate(this.Level);
        msg.WriteDate(this.Rank);
        this._writeString(msg, this.Title);
        msg.WriteDate(this.Gold);
        msg.WriteDate(this.Experience);
        // Timestamp goes out as the long with the same eight bytes.
        msg.WriteDate((long)this.Timestamp);
        msg.WriteDate(this.Energy);
        msg.WriteDate(this.Flags);
        msg.WriteDate(this.Points);
        msg.WriteDate(this.Offset);
    }

    protected override void _decode(CDSMessageData msg)
    {
        this.Level = msg.ReadInt16();
        this.Rank = msg.ReadInt16();
        this.Title = this._readString(msg);
        this.Gold = msg.ReadUInt32();
        this.Experience = msg.ReadUInt32();
        // Timestamp is read as unsigned 64-bit even though it was written through the long
        // overload; the cast keeps all eight bytes, so both sides agree on size.
        this.Timestamp = msg.ReadUInt64();
        this.Energy = msg.ReadUInt32();
        this.Flags = msg.ReadUInt16();
        this.Points = msg.ReadUInt32();
        this.Offset = msg.ReadInt32();
    }
}
