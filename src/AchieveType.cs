/// <summary>
/// 成就的一个等级(配置行)
/// </summary>
public class AchieveType
{
    public string strName;
    public string strDesc;  //'*' 处显示当前值
    /// <summary>
    /// The check is a strict less-than, so a value equal to Val counts as reached.
    /// </summary>
    public int Val;         //目标值
    public int PrizeVal;    //奖励数量
    public int PrizeType;   //奖励货币类型(ConstString.CoinName 的下标)
}
