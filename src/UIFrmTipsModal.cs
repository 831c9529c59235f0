/*
 * Shows a message with one OK button; the click hides the form first, then raises OnOperRet with 0
 * when something has subscribed.
 */
using UnityEngine;

/// <summary>
/// 提示框：一条消息和一个确定按钮
/// </summary>
public class UIFrmTipsModal : UIFrmBase
{
    [SerializeField]
    private UILabel lbMsg;

    public event UIFrmOperRet OnOperRet;

    public void Show(string msg)
    {
        base.Show();
        lbMsg.text = msg;
    }

    public void sm_ok_click()
    {
        Hide();
        if (OnOperRet != null)
        {
            OnOperRet(0);
        }
    }
}
