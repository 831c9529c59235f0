/// <summary>
/// 快捷聊天短语
/// </summary>
public class DuanYuItem
{
    public string duanyu;       //短语
    public string duanyuSound;  //声音名
}
