/*
 * Lobby menu bar. It shows the local player's nick and m_Coin0, and redraws them whenever Desk
 * reports that this player's data changed. Each button opens one window through UIManage.
 * valShowMore records whether the "more" panel is open, so Show restores the panel as it was.
 */
using UnityEngine;

/// <summary>
/// 大厅菜单栏：玩家信息和各功能按钮，"更多"面板另外打开
/// </summary>
public class UIFrmSystem : UIFrmBase
{
    [SerializeField]
    private UILabel lbNick;
    [SerializeField]
    private UILabel lbCoin;
    /// <summary>
    /// 更多面板
    /// </summary>
    [SerializeField]
    private GameObject objMore;

    private int valShowMore = 0;
    /// <summary>
    /// Greater than 0 while the "more" panel is open.
    /// </summary>
    public int ValShowMore
    {
        get { return valShowMore; }
    }

    protected override void Init()
    {
        base.Init();
        // The subscription is made once in Init rather than on each Show, so updates arrive even
        // while the bar is hidden.
        Desk.event_DeskPlayerChangeInfo += new Event_Player_Change(Desk_event_DeskPlayerChangeInfo);
    }

    public override void Show()
    {
        base.Show();
        ShowPlayer();
        // Reopening the bar brings the "more" panel back in the state it was left in.
        objMore.SetActive(valShowMore > 0);
    }

    /// <summary>
    /// The player's own data changed (coins it was given or spent).
    /// </summary>
    void Desk_event_DeskPlayerChangeInfo(Player player, int type)
    {
        // Changes to other players are ignored.
        if (player == Desk.Players[0])
        {
            ShowPlayer();
        }
    }

    private void ShowPlayer()
    {
        Player p = Desk.Players[0];
        lbNick.text = p.Nick;
        lbCoin.text = p.m_Coin0.ToString();
    }

    public void sm_more_click()
    {
        // Opening sets the flag to 1, and sm_exit_click sets it back to 0. That button closes this
        // panel, not the app.
        valShowMore = 1;
        objMore.SetActive(true);
    }

    public void sm_exit_click()
    {
        valShowMore = 0;
        objMore.SetActive(false);
    }

    public void sm_head_click()
    {
        UIManage.Self.ShowPlayerInfo(Desk.Players[0]);
    }

    public void sm_shop_click()
    {
        UIManage.Self.ShowShop();
    }

    public void sm_pay_click()
    {
        UIManage.Self.ShowChongzhi();
    }

    public void sm_task_click()
    {
        UIManage.Self.ShowTask();
    }

    public void sm_vip_click()
    {
        UIManage.Self.ShowVIP();
    }

    public void sm_set_click()
    {
        UIManage.Self.ShowGameSet();
    }

    public void sm_paihang_click()
    {
        UIManage.Self.ShowPaiHang();
    }

    public void sm_laba_click()
    {
        UIManage.Self.ShowSendLaba();
    }

    public void sm_bag_click()
    {
        UIManage.Self.ShowMyBag();
    }

    public void sm_share_click()
    {
        UIManage.Self.GetFrm<UIFrmShare>().Show();
    }

    public void sm_exchange_click()
    {
        UIManage.Self.GetFrm<UIFrmTicketExchange>().Show();
    }
}
