/*
 * Carries a profile record under cmd 1008 and sub-command 11. Its _encode and _decode move 26
 * fields through a CDSMessageData body in one fixed order that differs from the declaration order.
 * Bools travel as one byte and strings as an int32 length plus UTF-8 bytes. With all three strings
 * empty the body is 84 bytes.
 */
using System;




public class ProfileDetailMessage : CDSMessageBody
{

    public bool                 IsEnabled = false;
    public bool                 IsPremium = false;
    public bool                 IsGuest = false;
    public bool                 IsVerified = false;
    public ushort               Region = 255;
    public ushort               Slot = 7;
    public int                  Version = 128;
    public ushort               Grade = 164;
    public uint                 Flags = 128;
    public string               Locale = "";
    public uint                 Cost = 73;
    public ushort               Width = 225;
    public ushort               Height = 144;
    public string               Nickname = "";
    public string               Avatar = "";
    public ushort               Wins = 11;
    public ushort               Losses = 247;
    public uint                 Honor = 131;
    public ushort               Kills = 145;
    public ushort               Deaths = 99;
    public short                Mana = 237;
    public uint                 Energy = 22;
    public long                 Points = 65;
    public ulong                CreatedAt = 205;
    public uint                 Revision = 122;
    public ulong                UpdatedAt = 37;

    public ProfileDetailMessage()
    {
        cmd = 1008;
        sCmd = 11;
    }


    /// <summary>
    /// 协议打包
    /// </summary>
    /// <param name="msg"></param>
    protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
    {
        // The WriteDate overload is chosen by each field's C# type, so changing a type changes its
        // width on the wire and the matching read in _decode must change with it; Region and Slot
        // take 2 bytes each and Version takes 4.
        msg.WriteDate(Region);
        msg.WriteDate(Slot);
        msg.WriteDate(Version);
        msg.WriteDate(Grade);
        msg.WriteDate(Flags);
        _writeString(msg, Locale);
        msg.WriteDate((byte)(IsEnabled ? 1 : 0));
        msg.WriteDate(Cost);
        msg.WriteDate(Width);
        msg.WriteDate(Height);
        msg.WriteDate((byte)(IsPremium ? 1 : 0));
        _writeString(msg, Nickname);
        _writeString(msg, Avatar);
        msg.WriteDate((byte)(IsGuest ? 1 : 0));
        msg.WriteDate(Wins);
        msg.WriteDate(Losses);
        msg.WriteDate(Honor);
        msg.WriteDate((byte)(IsVerified ? 1 : 0));
        msg.WriteDate(Kills);
        msg.WriteDate(Deaths);
        msg.WriteDate(Mana);
        msg.WriteDate(Energy);
        msg.WriteDate(Points);
        // CreatedAt and UpdatedAt go out as the long with the same eight bytes.
        msg.WriteDate((long)CreatedAt);
        msg.WriteDate(Revision);
        msg.WriteDate((long)UpdatedAt);
    }

    /// <summary>
    /// 协议拆包
    /// </summary>
    /// <param name="msg"></param>
    protected override void _decode(CDSMessageData msg)
    {
        // Reads mirror _encode field for field and width for width; a read that runs short returns
        // 0 or an empty string instead of throwing, so a misordered field shows up as wrong
        // values.
        Region = msg.ReadUInt16();
        Slot = msg.ReadUInt16();
        Version = msg.ReadInt32();
        Grade = msg.ReadUInt16();
        Flags = msg.ReadUInt32();
        Locale = _readString(msg);
        // Any nonzero byte counts as true, while _encode writes only 1 or 0.
        IsEnabled = (msg.ReadByte() == 0) ? false : true;
        Cost = msg.ReadUInt32();
        Width = msg.ReadUInt16();
        Height = msg.ReadUInt16();
        IsPremium = (msg.ReadByte() == 0) ? false : true;
        Nickname = _readString(msg);
        Avatar = _readString(msg);
        IsGuest = (msg.ReadByte() == 0) ? false : true;
        Wins = msg.ReadUInt16();
        Losses = msg.ReadUInt16();
        Honor = msg.ReadUInt32();
        IsVerified = (msg.ReadByte() == 0) ? false : true;
        Kills = msg.ReadUInt16();
        Deaths = msg.ReadUInt16();
        Mana = msg.ReadInt16();
        Energy = msg.ReadUInt32();
        Points = msg.ReadInt64();
        // Read as UInt64 from the bytes the long cast wrote, so large values come back unchanged.
        CreatedAt = msg.ReadUInt64();
        Revision = msg.ReadUInt32();
        UpdatedAt = msg.ReadUInt64();
    }
}
