/*
 * Fills one achievement row from the local player's progress. It looks up the record for the task
 * id and that record's type, which supplies the name, description template, prize and target, then
 * shows either the progress or a completed label.
 */
using UnityEngine;

/// <summary>
/// 任务UI 
/// </summary>
public class UIAchicItem : MonoBehaviour
{
	[SerializeField]
	private UILabel lbTaskName; 								//任务名称 
	[SerializeField]
	private UILabel lbTaskDesc; 								//任务描述
	[SerializeField]
	private UILabel lbTaskPrizeVal; 								//领取奖励
	[SerializeField]
	private UILabel lbTaskFinish; 								//任务完成
	[SerializeField]
	private UISprite sptBack; 									//背景框
	private Ach mTask;
	[SerializeField]
	private UISlider ProgressBar;

	/// <summary>
	/// 初始化数据 
	/// </summary>
	/// <param name="task"></param>
	/// <param name="backname"></param>
	public void Init(Ach task,string backname)
	{
		achieve ac = Desk.Players [0].GetAchieveByID (task.ID);
		AchieveType aType = AchieveConfig.GetAchieveType (ac);
		string msg = aType.strDesc;

		mTask = task;
		lbTaskName.text = aType.strName;
		// Each * in the description template becomes the current value.
		lbTaskDesc.text = msg.Replace ("*", ac.val.ToString());
		lbTaskPrizeVal.text = ConstString.Constring.strJiangLi + ":" + aType.PrizeVal.ToString() + ConstString.CoinName[(int)aType.PrizeType];
		// Progress is val divided by the target as a float, e.g. val 3 with target 10 gives 0.3.
		ProgressBar.value = ac.val / (float)aType.Val;

		// Reaching the target hides the description and shows the max-level text instead of the
		// val/target count.
		if (ac.val >= aType.Val) {
			lbTaskDesc.enabled = false;
			lbTaskFinish.text = ConstString.Constring.strMaxLevel;
		} else {
			lbTaskFinish.text = ConstString.Constring.strRenWuJinDu + ":[ffff00]" + ac.val + "/" + aType.Val + "[-]";
			lbTaskDesc.enabled = true;
		}
		lbTaskFinish.enabled = true;
	}
}
