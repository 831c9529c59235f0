/*
 * Carries one item's attributes and serializes them for a CDSMessageBody. _encode writes the flags
 * and numbers in a fixed, interleaved order, and _decode reads them back in exactly that order.
 * The seven bool flags are not grouped: each travels as a single byte at its own position between
 * numeric fields, so the position of every flag matters as much as its value. Unsigned 64-bit
 * fields are cast to long for writing and are read back with ReadUInt64.
 */
using System;

public class ItemListMessage2 : CDSMessageBody
{

    public bool IsPinned;
    public bool IsLocked;
    public bool IsHidden;
    public bool IsNew;
    public bool IsBound;
    public bool IsEquipped;
    public bool IsTradable;
    public short Slot = 158;
    public uint Count = 116;
    public ulong Price = 44;
    public long Discount = 33;
    public int Durability = 46;
    public long Bonus = 12;
    public ulong ItemId = 177;
    public short Quality = 43;
    public short Stack = 94;
    public ulong Expiry = 138;
    public uint Weight = 77;
    public short Grade = 150;
    public uint RequiredLevel = 227;
    public ushort Category = 173;
    public int Cooldown = 149;
    public uint SellPrice = 172;
    public ulong TemplateId = 55;

    /// <summary>
    /// Sets the inherited cmd and sCmd values that identify this body type.
    /// </summary>
    public ItemListMessage2()
    {
        this.cmd = 1004;
        this.sCmd = 8;
    }

    protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
    {
        // A bool becomes byte 1 for true and 0 for false. On decode any nonzero byte counts as
        // true, so a stray value such as 2 still reads as true.
        msg.WriteDate((byte)(this.IsPinned ? 1 : 0));
        msg.WriteDate((byte)(this.IsLocked ? 1 : 0));
        msg.WriteDate(this.Slot);
        msg.WriteDate(this.Count);
        msg.WriteDate((byte)(this.IsHidden ? 1 : 0));
        // Price, ItemId, Expiry and TemplateId go out as the long with the same eight bytes.
        msg.WriteDate((long)this.Price);
        msg.WriteDate((byte)(this.IsNew ? 1 : 0));
        msg.WriteDate(this.Discount);
        msg.WriteDate(this.Durability);
        msg.WriteDate(this.Bonus);
        msg.WriteDate((long)this.ItemId);
        msg.WriteDate(this.Quality);
        msg.WriteDate(this.Stack);
        msg.WriteDate((long)this.Expiry);
        msg.WriteDate(this.Weight);
        msg.WriteDate((byte)(this.IsBound ? 1 : 0));
        msg.WriteDate(this.Grade);
        msg.WriteDate(this.RequiredLevel);
        msg.WriteDate(this.Category);
        msg.WriteDate((byte)(this.IsEquipped ? 1 : 0));
        msg.WriteDate(this.Cooldown);
        msg.WriteDate(this.SellPrice);
        msg.WriteDate((long)this.TemplateId);
        msg.WriteDate((byte)(this.IsTradable ? 1 : 0));
    }

    protected override void _decode(CDSMessageData msg)
    {
        // Reads mirror the write order in _encode one for one; a flag read where a number was
        // written would misalign every field after it.
        this.IsPinned = msg.ReadByte() == 0 ? false : true;
        this.IsLocked = msg.ReadByte() == 0 ? false : true;
        this.Slot = msg.ReadInt16();
        this.Count = msg.ReadUInt32();
        this.IsHidden = msg.ReadByte() == 0 ? false : true;
        this.Price = msg.ReadUInt64();
        this.IsNew = msg.ReadByte() == 0 ? false : true;
        this.Discount = msg.ReadInt64();
        this.Durability = msg.ReadInt32();
        this.Bonus = msg.ReadInt64();
        this.ItemId = msg.ReadUInt64();
        this.Quality = msg.ReadInt16();
        this.Stack = msg.ReadInt16();
        this.Expiry = msg.ReadUInt64();
        this.Weight = msg.ReadUInt32();
        this.IsBound = msg.ReadByte() == 0 ? false : true;
        this.Grade = msg.ReadInt16();
        this.RequiredLevel = msg.ReadUInt32();
        this.Category = msg.ReadUInt16();
        this.IsEquipped = msg.ReadByte() == 0 ? false : true;
        this.Cooldown = msg.ReadInt32();
        this.SellPrice = msg.ReadUInt32();
        this.TemplateId = msg.ReadUInt64();
        this.IsTradable = msg.ReadByte() == 0 ? false : true;
    }
}
