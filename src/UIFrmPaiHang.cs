/*
 * Rank window: the tab labels come from rankUrl.lbVal, and each tab shows the local player's nick
 * and one of their values.
 */
using UnityEngine;

/// <summary>
/// 排行榜：财富、VIP、会员、魅力四个分类
/// </summary>
public class UIFrmPaiHang : UIFrmBase
{
    [SerializeField]
    private UILabel[] lbTabs;
    [SerializeField]
    private UILabel lbNick;
    [SerializeField]
    private UILabel lbVal;

    /// <summary>
    /// currTab is kept between openings, so reopening shows the tab that was last picked.
    /// </summary>
    private int currTab = 0;

    public override void Show()
    {
        base.Show();
        // The loop stops at whichever array is shorter, so any extra tab labels keep their scene
        // text.
        for (int i = 0; i < lbTabs.Length && i < rankUrl.lbVal.Length; i++)
        {
            lbTabs[i].text = rankUrl.lbVal[i];
        }
        ShowTab(currTab);
    }

    /// <summary>
    /// Shows the local player's value for the tab, in rankUrl.lbVal's order: coin, VIP, men (games won), charm.
    /// </summary>
    private void ShowTab(int idx)
    {
        currTab = idx;
        Player p = Desk.Players[0];
        lbNick.text = p.Nick;
        // The order of vals must match the tab order. For example, tab 1 shows VipLevel and tab 3
        // shows m_Coin3.
        long[] vals = { p.m_Coin0, p.VipLevel, p.GameWinNum, p.m_Coin3 };
        lbVal.text = rankUrl.lbVal[idx] + ":" + vals[idx].ToString();
    }

    public void sm_tab0_click()
    {
        ShowTab(0);
    }

    public void sm_tab1_click()
    {
        ShowTab(1);
    }

    public void sm_tab2_click()
    {
        ShowTab(2);
    }

    public void sm_tab3_click()
    {
        ShowTab(3);
    }

    public void sm_close_click()
    {
        Hide();
    }
}
