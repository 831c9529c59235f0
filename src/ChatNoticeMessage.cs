/// <summary>
/// Carries a chat notice under cmd 1013 and sub-command 8. _encode writes its 12 fields into the
/// CDSMessageData body in a fixed order starting with Content, and _decode reads the same order
/// back, so the two must change together. Strings travel as an int32 length plus UTF-8 bytes, bools
/// as one byte, and SentAt as the long with the same bits, read back as UInt64. With all three
/// strings empty the body is 44 bytes: three 4-byte length prefixes plus 32 bytes of fixed-width
/// values.
/// </summary>
public class ChatNoticeMessage : CDSMessageBody
{

    public bool                 IsSystem = false;
    public bool                 IsRead = false;
    public string               Content = "";
    public ulong                SentAt = 195;
    public uint                 Channel = 204;
    public ushort               Sender = 147;
    public long                 MessageId = 3;
    public short                Priority = 246;
    public string               Author = "";
    public ushort               Color = 104;
    public uint                 Weight = 71;
    public string               Extra = "";

    public ChatNoticeMessage()
    {
        cmd = 1013;
        sCmd = 8;
    }


    /// <summary>
    /// 协议打包
    /// </summary>
    /// <param name="msg"></param>
    protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
    {
        _writeString(msg, Content);
        msg.WriteDate((byte)(IsSystem ? 1 : 0));
        // SentAt goes out as the long with the same eight bytes.
        msg.WriteDate((long)SentAt);
        msg.WriteDate(Channel);
        msg.WriteDate(Sender);
        msg.WriteDate(MessageId);
        msg.WriteDate(Priority);
        _writeString(msg, Author);
        msg.WriteDate(Color);
        msg.WriteDate((byte)(IsRead ? 1 : 0));
        msg.WriteDate(Weight);
        _writeString(msg, Extra);
    }

    /// <summary>
    /// 协议拆包
    /// </summary>
    /// <param name="msg"></param>
    protected override void _decode(CDSMessageData msg)
    {
        Content = _readString(msg);
        IsSystem = (msg.ReadByte() == 0) ? false : true;
        SentAt = msg.ReadUInt64();
        Channel = msg.ReadUInt32();
        Sender = msg.ReadUInt16();
        MessageId = msg.ReadInt64();
        Priority = msg.ReadInt16();
        Author = _readString(msg);
        Color = msg.ReadUInt16();
        IsRead = (msg.ReadByte() == 0) ? false : true;
        Weight = msg.ReadUInt32();
        Extra = _readString(msg);
    }
}
