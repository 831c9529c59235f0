/// <summary>
/// 玩家的成就进度
/// </summary>
public class achieve
{
    public int id;
    public int val;
}
