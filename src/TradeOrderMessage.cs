using System;

/// <summary>
/// Trade order body with command 1013, sub-command 6. Six booleans are written as one byte each at
/// the positions below, not where they are declared.
/// </summary>
public class TradeOrderMessage : CDSMessageBody
{

    public uint TradeId = 188;
    public uint Quota = 72;
    public bool IsConfirmed;
    public string PartnerName = String.Empty;
    public ulong TradeValue = 147;
    public short Fee = 197;
    public bool IsCancelled;
    public bool IsUrgent;
    public ulong SellerId = 43;
    public ulong BuyerId = 34;
    public ulong Escrow = 132;
    public bool IsPublic;
    public ushort Slots = 78;
    public ulong Deadline = 40;
    public string Note = String.Empty;
    public ushort Zone = 208;
    public short Status = 110;
    public ushort Stock = 194;
    public ulong Checksum = 183;
    public long Balance = 68;
    public bool IsArchived;

    public TradeOrderMessage()
    {
        this.cmd = 1013;
        this.sCmd = 6;
    }

    protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
    {
        msg.WriteDate((UInt32)this.TradeId);
        msg.WriteDate((UInt32)this.Quota);
        msg.WriteDate((byte)(this.IsConfirmed ? 1 : 0));
        this._writeString(msg, this.PartnerName);
        // TradeValue, SellerId, BuyerId, Escrow, Deadline and Checksum go out as the long with the
        // same eight bytes.
        msg.WriteDate((long)this.TradeValue);
        msg.WriteDate((Int16)this.Fee);
        // IsCancelled and IsUrgent are two consecutive bytes. Swapping them here without swapping
        // them in _decode would exchange their meanings silently.
        msg.WriteDate((byte)(this.IsCancelled ? 1 : 0));
        msg.WriteDate((byte)(this.IsUrgent ? 1 : 0));
        msg.WriteDate((long)this.SellerId);
        msg.WriteDate((long)this.BuyerId);
        msg.WriteDate((long)this.Escrow);
        msg.WriteDate((byte)(this.IsPublic ? 1 : 0));
        msg.WriteDate((UInt16)this.Slots);
        msg.WriteDate((long)this.Deadline);
        this._writeString(msg, this.Note);
        msg.WriteDate((UInt16)this.Zone);
        msg.WriteDate((Int16)this.Status);
        msg.WriteDate((UInt16)this.Stock);
        msg.WriteDate((long)this.Checksum);
        msg.WriteDate((Int64)this.Balance);
        msg.WriteDate((byte)(this.IsArchived ? 1 : 0));
    }

    protected override void _decode(CDSMessageData msg)
    {
        this.TradeId = (UInt32)msg.ReadUInt32();
        this.Quota = (UInt32)msg.ReadUInt32();
        // Booleans decode as true for any nonzero byte. The reads must stay in _encode's order,
        // ending with IsArchived.
        this.IsConfirmed = msg.ReadByte() == 0 ? false : true;
        this.PartnerName = this._readString(msg);
        this.TradeValue = (UInt64)msg.ReadUInt64();
        this.Fee = (Int16)msg.ReadInt16();
        this.IsCancelled = msg.ReadByte() == 0 ? false : true;
        this.IsUrgent = msg.ReadByte() == 0 ? false : true;
        this.SellerId = (UInt64)msg.ReadUInt64();
        this.BuyerId = (UInt64)msg.ReadUInt64();
        this.Escrow = (UInt64)msg.ReadUInt64();
        this.IsPublic = msg.ReadByte() == 0 ? false : true;
        this.Slots = (ushort)msg.ReadUInt16();
        this.Deadline = (UInt64)msg.ReadUInt64();
        this.Note = this._readString(msg);
        this.Zone = (ushort)msg.ReadUInt16();
        this.Status = (Int16)msg.ReadInt16();
        this.Stock = (ushort)msg.ReadUInt16();
        this.Checksum = (UInt64)msg.ReadUInt64();
        this.Balance = (Int64)msg.ReadInt64();
        this.IsArchived = msg.ReadByte() == 0 ? false : true;
    }
}
