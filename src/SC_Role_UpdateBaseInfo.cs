/// <summary>
/// Carries a role's base info under cmd 1003 and sub-command 9. _encode appends 15 fields to the
/// CDSMessageData body in a fixed order, and _decode reads them back in that same order, so adding,
/// removing or retyping a field means changing both methods at the same position. The WriteDate
/// overload follows each field's C# type: Stamina, Stage and Bonus take 2 bytes, Level, Rank and
/// Reward take 4, Timestamp takes 8 through a long cast, and each bool takes one byte of 1 or 0.
/// With Title empty the body is 49 bytes, and a short body decodes fields past its end as 0, false
/// or empty.
/// </summary>
public class SC_Role_UpdateBaseInfo : CDSMessageBody
{

    public bool             IsActive = false;
    public bool             IsAvailable = false;
    public bool             IsVisible = false;
    public int              Level = 182;                 //账号等级
    public int              Experience = 166;            //当前exp
    public string           Title = "";
    public uint             Gold = 78;
    public uint             Gems = 228;
    public int              Rank = 105;
    public ushort           Stamina = 228;
    public uint             Score = 70;
    public short            Bonus = 169;
    public ulong            Timestamp = 156;
    public ushort           Stage = 208;
    public int              Reward = 226;

    public SC_Role_UpdateBaseInfo()
    {
        cmd = 1003;
        sCmd = 9;
    }


    /// <summary>
    /// 协议打包
    /// </summary>
    /// <param name="msg"></param>
    protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
    {
        msg.WriteDate(Level);
        msg.WriteDate(Experience);
        _writeString(msg, Title);
        msg.WriteDate(Gold);
        msg.WriteDate(Gems);
        msg.WriteDate(Rank);
        msg.WriteDate(Stamina);
        msg.WriteDate(Score);
        msg.WriteDate(Bonus);
        msg.WriteDate((byte)(IsActive ? 1 : 0));
        msg.WriteDate((byte)(IsAvailable ? 1 : 0));
        // Timestamp goes out as the long with the same eight bytes.
        msg.WriteDate((long)Timestamp);
        msg.WriteDate(Stage);
        msg.WriteDate((byte)(IsVisible ? 1 : 0));
        msg.WriteDate(Reward);
    }

    /// <summary>
    /// 协议拆包
    /// </summary>
    /// <param name="msg"></param>
    protected override void _decode(CDSMessageData msg)
    {
        Level = msg.ReadInt32();
        Experience = msg.ReadInt32();
        Title = _readString(msg);
        Gold = msg.ReadUInt32();
        Gems = msg.ReadUInt32();
        Rank = msg.ReadInt32();
        Stamina = msg.ReadUInt16();
        Score = msg.ReadUInt32();
        Bonus = msg.ReadInt16();
        IsActive = (msg.ReadByte() == 0) ? false : true;
        IsAvailable = (msg.ReadByte() == 0) ? false : true;
        Timestamp = msg.ReadUInt64();
        Stage = msg.ReadUInt16();
        IsVisible = (msg.ReadByte() == 0) ? false : true;
        Reward = msg.ReadInt32();
    }
}
