using UnityEngine;

/// <summary>
/// VIP 奖励：显示当前 VIP 等级与特权，可领取 VIP 奖励
/// </summary>
public class UIFrmVipPrize : UIFrmBase
{
    [SerializeField]
    private UILabel lbVip;
    [SerializeField]
    private UILabel lbDesc;
    [SerializeField]
    private GameObject btnGet;
    /// <summary>
    /// 领取成功提示
    /// </summary>
    [SerializeField]
    private GameObject objResult;

    public override void Show()
    {
        base.Show();
        Vip vip = GameConfig.VipConfig.GetVip(Desk.Players[0].VipLevel);
        lbVip.text = vip == null ? "0" : vip.VipName;
        lbDesc.text = vip == null ? string.Empty : vip.Desc.Replace("|", "\n");
        // Below the first tier there is no VIP prize to ask for.
        btnGet.SetActive(vip != null);
        objResult.SetActive(false);
    }

    /// <summary>
    /// The VIP prize was given.
    /// </summary>
    public void ShowResult()
    {
        btnGet.SetActive(false);
        objResult.SetActive(true);
    }

    public void sm_get_click()
    {
        UIManage.Self.AskPrize((int)PrizeType.pVip, null);
    }

    public void sm_close_click()
    {
        Hide();
    }
}
