/// <summary>
/// 语音聊天的发送者
/// </summary>
public class ChatSoundInfo
{
    public string nick;
    public int site;
    public int uid;
    public byte autoplay;
}
