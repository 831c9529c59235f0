/// <summary>
/// Carries an account record under cmd 1024 and sub-command 5, which the constructor sets. _encode
/// appends 14 fields to the CDSMessageData body in a fixed order that is not the declaration order.
/// _decode reads them back in exactly that order, so any change to one method must be made in the
/// other. Bools become one byte (1 or 0, and any nonzero byte reads back as true), and strings
/// become an int32 length plus UTF-8 bytes. The ulongs are read back as UInt64 from the bytes their
/// long casts wrote. With both strings empty the body is 72 bytes: six 8-byte values, five 4-byte
/// values (two of them length prefixes), one 2-byte value and two 1-byte values.
/// </summary>
public class AccountInfoMessage : CDSMessageBody
{

    public bool                 IsReady = false;
    public bool                 IsHidden = false;
    public uint                 Power = 59;
    public long                 Balance = 41;
    public ulong                Seed = 118;
    public ulong                Checksum = 235;
    public int                  Category = 7;
    public int                  Quantity = 100;
    public string               Description = "";
    public ulong                Identifier = 101;
    public long                 Offset = 62;
    public string               Signature = "";
    public short                Mode = 1;
    public long                 Duration = 180;

    public AccountInfoMessage()
    {
        cmd = 1024;
        sCmd = 5;
    }


    /// <summary>
    /// 协议打包
    /// </summary>
    /// <param name="msg"></param>
    protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
    {
        msg.WriteDate(Power);
        msg.WriteDate(Balance);
        // Seed, Checksum and Identifier go out as the long with the same eight bytes.
        msg.WriteDate((long)Seed);
        msg.WriteDate((long)Checksum);
        msg.WriteDate(Category);
        msg.WriteDate(Quantity);
        msg.WriteDate((byte)(IsReady ? 1 : 0));
        _writeString(msg, Description);
        msg.WriteDate((long)Identifier);
        msg.WriteDate((byte)(IsHidden ? 1 : 0));
        msg.WriteDate(Offset);
        _writeString(msg, Signature);
        msg.WriteDate(Mode);
        msg.WriteDate(Duration);
    }

    /// <summary>
    /// 协议拆包
    /// </summary>
    /// <param name="msg"></param>
    protected override void _decode(CDSMessageData msg)
    {
        Power = msg.ReadUInt32();
        Balance = msg.ReadInt64();
        Seed = msg.ReadUInt64();
        Checksum = msg.ReadUInt64();
        Category = msg.ReadInt32();
        Quantity = msg.ReadInt32();
        IsReady = (msg.ReadByte() == 0) ? false : true;
        Description = _readString(msg);
        Identifier = msg.ReadUInt64();
        IsHidden = (msg.ReadByte() == 0) ? false : true;
        Offset = msg.ReadInt64();
        Signature = _readString(msg);
        Mode = msg.ReadInt16();
        Duration = msg.ReadInt64();
    }
}
