/*
 * Maps task ids to states. GetTaskState returns 0 for an unknown id, because TryGetValue leaves
 * the default value.
 */
using System.Collections.Generic;

/// <summary>
/// 玩家的任务状态(任务编号 -> 0 未完成, 1 已完成未领奖, 2 已领奖)
/// </summary>
public class PlayerTask
{
    public Dictionary<int, int> States = new Dictionary<int, int>();

    public int GetTaskState(int taskid)
    {
        int state;
        States.TryGetValue(taskid, out state);
        return state;
    }
}
