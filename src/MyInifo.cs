/// <summary>
/// 已登录玩家自己的信息
/// </summary>
public class MyInifo
{
    /// <summary>
    /// The string fields start empty rather than null, and uid and sp start at zero.
    /// </summary>
    public string userid = string.Empty;
    public string pwd = string.Empty;
    public string nick = string.Empty;
    public string head = string.Empty;
    public int uid = 0;
    public int sp = 0;
}
