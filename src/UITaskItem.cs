/*
 * Shows one task row and chooses which control to show from the player's task state. Init reads
 * the state of the task from Desk.Players[0], then enables at most one of the finished label, the
 * action button or the prize button. RefItem just runs Init again. Both click handlers pass the
 * stored task's ID to UIManage.
 */
using UnityEngine;

public class UITaskItem : MonoBehaviour 
{
    /// <summary>
    /// 任务的名称
    /// </summary>
    [SerializeField]
    private UILabel lbTaskName;

    /// <summary>
    /// 任务的描述
    /// </summary>
    [SerializeField]
    private UILabel lbTaskDesc;

    /// <summary>
    /// 任务的奖励的
    /// </summary>
    [SerializeField]
    private UILabel lbTaskPrizeVal;

    /// <summary>
    /// 任务的已经完成的提示
    /// </summary>
    [SerializeField]
    private UILabel lbTaskFinish;

    /// <summary>
    /// 任务动作按钮
    /// </summary>
    [SerializeField]
    private UIButton btnDoTask;

    /// <summary>
    /// Reward-claim button, shown only in the Finished state.
    /// </summary>
    [SerializeField]
    private UIButton btnPrize;

    /// <summary>
    /// 任务信息
    /// </summary>
    private Task mTask;

    public void Init(Task task)
    {
        TaskConfig c = GameConfig.TaskConfig;
        // Stays 0 when GameConfig.TaskConfig is null; in that case the branch that matches 0
        // decides the display.
        int sate = 0;
        if (c != null)
        {
            sate = Desk.Players[0].Task.GetTaskState(task.TaskID);
        }

        mTask = task;
        lbTaskName.text = task.TaskName;
        lbTaskDesc.text = task.TaskDesc;
        // Reward text is the reward label, a colon, the amount and the currency name indexed by
        // CoinType; e.g. CoinVal 500 gives the label, ":500" and then the name.
        lbTaskPrizeVal.text = ConstString.Constring.strJiangLi + ":" + task.CoinVal.ToString() + ConstString.CoinName[task.CoinType];
        //第一步检测是否完成任务，0（未完成）、1（已经完成任务，但是没领取奖励）、2（已经完成任务，已经领取奖励）
        if (sate == (int)Task.State.Over)
        {
            //显示已经完成任务提示
            lbTaskFinish.enabled = true;
            btnDoTask.gameObject.SetActive(false);
            btnPrize.gameObject.SetActive(false);
            
        }
        else if (sate == (int)Task.State.Finished)
        {
            //显示领取奖励按钮
            lbTaskFinish.enabled = false;
            btnDoTask.gameObject.SetActive(false);
            btnPrize.gameObject.SetActive(true);
        }
        else if (sate == (int)Task.State.None)
        {
            //显示动作按钮
            lbTaskFinish.enabled = false;
            btnDoTask.gameObject.SetActive(true);
            btnPrize.gameObject.SetActive(false);
        }
        else
        {
            // Any unrecognised state value hides both buttons and the finished label.
            lbTaskFinish.enabled = false;
            btnDoTask.gameObject.SetActive(false);
            btnPrize.gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="task"></param>
    public void RefItem(Task task)
    {
        Init(task);
    }

    /// <summary>
    /// 获取Item任务
    /// </summary>
    /// <returns></returns>
    public Task GetTask()
    {
        return mTask;
    }

    /// <summary>
    /// 点击动作按钮的响应
    /// </summary>
    public void btnDoTaskOnClick()
    {
        UIManage.Self.DoTask(mTask.TaskID);
    }
    /// <summary>
    /// 点击领取奖励的响应
    /// </summary>
    public void btnPrizeOnClick()
    {
        // Reports the task as Over to the server. The row itself changes only when RefItem or Init
        // runs again.
        UIManage.Self.DoTask2Server(mTask.TaskID, (int)Task.State.Over);
    }
    
}
