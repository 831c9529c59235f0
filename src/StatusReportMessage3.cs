using System;

/// <summary>
/// Status report body with command 1022, sub-command 5. The field order in _encode and _decode is
/// the wire layout, so both must change together.
/// </summary>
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

    public StatusReportMessage3()
    {
        this.cmd = 1022;
        this.sCmd = 5;
    }

    protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
    {
        // Writes the fields in the exact order _decode reads them back. Reordering, adding or
        // dropping a field on one side only shifts every later read.
        msg.WriteDate((Int16)this.Level);
        msg.WriteDate((Int16)this.Rank);
        this._writeString(msg, this.Title);
        msg.WriteDate((UInt32)this.Gold);
        msg.WriteDate((UInt32)this.Experience);
        // Timestamp goes out as the long with the same eight bytes.
        msg.WriteDate((long)this.Timestamp);
        msg.WriteDate((UInt32)this.Energy);
        msg.WriteDate((UInt16)this.Flags);
        msg.WriteDate((UInt32)this.Points);
        msg.WriteDate((Int32)this.Offset);
    }

    protected override void _decode(CDSMessageData msg)
    {
        this.Level = (Int16)msg.ReadInt16();
        this.Rank = (Int16)msg.ReadInt16();
        this.Title = this._readString(msg);
        this.Gold = (UInt32)msg.ReadUInt32();
        this.Experience = (UInt32)msg.ReadUInt32();
        this.Timestamp = (ulong)msg.ReadUInt64();
        this.Energy = (UInt32)msg.ReadUInt32();
        this.Flags = (ushort)msg.ReadUInt16();
        this.Points = (UInt32)msg.ReadUInt32();
        this.Offset = (Int32)msg.ReadInt32();
    }
}
