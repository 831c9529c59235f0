/// <summary>
/// 任务(配置行)
/// </summary>
public class Task
{
    /// <summary>
    /// 任务状态: 0 未完成, 1 已完成未领奖, 2 已领奖
    /// </summary>
    public enum State
    {
        None = 0,
        Finished = 1,
        Over = 2,
    }

    public int TaskID;
    public string TaskName;
    public string TaskDesc;
    public int CoinType;    //奖励货币类型(ConstString.CoinName 的下标)
    public int CoinVal;     //奖励数量
}
