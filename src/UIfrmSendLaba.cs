/*
 * Lets the player type a message and broadcast it; each Show clears the box, and Send ignores text
 * that is empty after trimming.
 */
using UnityEngine;

/// <summary>
/// 发送喇叭：喇叭是物品1，使用时带上要广播的话
/// </summary>
public class UIfrmSendLaba : UIFrmBase
{
    [SerializeField]
    private UIInput txtMsg;

    public override void Show()
    {
        base.Show();
        txtMsg.value = string.Empty;
    }

    public void sm_send_click()
    {
        string msg = txtMsg.value.Trim();
        if (msg == string.Empty)
        {
            // Blank input sends nothing and leaves the form open.
            return;
        }
        Player p = Desk.Players[0];
        MessageLogic.SendMsg_2_74(1, 1, 0, p.m_Uid, p.Siteid, msg);
        Hide();
    }

    public void sm_close_click()
    {
        Hide();
    }
}
