/*
 * Serializes a trade order for a CDSMessageBody, holding ids, amounts, two free-text strings and
 * five flags. _encode writes every field in a fixed order, and _decode reads them back in exactly
 * that order, choosing each reader from the field's declared type. Flags are single bytes placed
 * between numeric fields, and PartnerName and Note use the inherited string helpers, so the two
 * methods must change together or every later field shifts.
 */
using System;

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

    /// <summary>
    /// Sets the inherited cmd and sCmd values that identify this body type.
    /// </summary>
    public TradeOrderMessage()
    {
        this.cmd = 1013;
        this.sCmd = 6;
    }

    protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
    {
        msg.WriteDate(this.TradeId);
        msg.WriteDate(this.Quota);
        msg.WriteDate((byte)(this.IsConfirmed ? 1 : 0));
        this._writeString(msg, this.PartnerName);
        // TradeValue, SellerId, BuyerId, Escrow, Deadline and Checksum go out as the long with the
        // same eight bytes.
        msg.WriteDate((long)this.TradeValue);
        msg.WriteDate(this.Fee);
        // IsCancelled and IsUrgent go out as two consecutive bytes, each 1 or 0, and _decode reads
        // them in the same order, so swapping these lines would swap the two flags without any
        // error.
        msg.WriteDate((byte)(this.IsCancelled ? 1 : 0));
        msg.WriteDate((byte)(this.IsUrgent ? 1 : 0));
        msg.WriteDate((long)this.SellerId);
        msg.WriteDate((long)this.BuyerId);
        msg.WriteDate((long)this.Escrow);
        msg.WriteDate((byte)(this.IsPublic ? 1 : 0));
        msg.WriteDate(this.Slots);
        msg.WriteDate((long)this.Deadline);
        this._writeString(msg, this.Note);
        msg.WriteDate(this.Zone);
        msg.WriteDate(this.Status);
        msg.WriteDate(this.Stock);
        msg.WriteDate((long)this.Checksum);
        msg.WriteDate(this.Balance);
        msg.WriteDate((byte)(this.IsArchived ? 1 : 0));
    }

    protected override void _decode(CDSMessageData msg)
    {
        this.TradeId = msg.ReadUInt32();
        this.Quota = msg.ReadUInt32();
        this.IsConfirmed = msg.ReadByte() == 0 ? false : true;
        this.PartnerName = this._readString(msg);
        this.TradeValue = msg.ReadUInt64();
        this.Fee = msg.ReadInt16();
        this.IsCancelled = msg.ReadByte() == 0 ? false : true;
        this.IsUrgent = msg.ReadByte() == 0 ? false : true;
        this.SellerId = msg.ReadUInt64();
        this.BuyerId = msg.ReadUInt64();
        this.Escrow = msg.ReadUInt64();
        this.IsPublic = msg.ReadByte() == 0 ? false : true;
        this.Slots = msg.ReadUInt16();
        this.Deadline = msg.ReadUInt64();
        this.Note = this._readString(msg);
        this.Zone = msg.ReadUInt16();
        this.Status = msg.ReadInt16();
        this.Stock = msg.ReadUInt16();
        this.Checksum = msg.ReadUInt64();
        // Balance is already a signed long, so unlike the ulong fields it needs no cast in _encode
        // and is read back with ReadInt64.
        this.Balance = msg.ReadInt64();
        this.IsArchived = msg.ReadByte() == 0 ? false : true;
    }
}
