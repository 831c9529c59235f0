using UnityEngine;

/// <summary>
/// A message box with a girl picture and one or two buttons.
/// </summary>
public class UIFrmGirlTips : UIFrmBase
{
    /// <summary>
    /// Raised with the button picked (0 confirm, 1 cancel); the handlers are cleared once it fires.
    /// </summary>
    public event UIFrmOperRet OnOperRet;

    [SerializeField]
    private UISprite spGirl;

    [SerializeField]
    private UILabel lbMsg;

    [SerializeField]
    private GameObject btnCancel;

    public void Show(int style, string msg)
    {
        Show(style, msg, 1);
    }

    /// <summary>
    /// style picks the picture (0 error, 1 info, 2 question, 3 fatal); btnCount is 1 or 2.
    /// </summary>
    public void Show(int style, string msg, int btnCount)
    {
        spGirl.spriteName = "girl_" + style;
        lbMsg.text = msg;
        btnCancel.SetActive(btnCount > 1);
        base.Show();
    }

    public void sm_ok_click()
    {
        operRet(0);
    }

    public void sm_cancel_click()
    {
        operRet(1);
    }

    private void operRet(int val)
    {
        // Hidden before the handlers run, so a handler may show this box again.
        UIFrmOperRet ret = OnOperRet;
        OnOperRet = null;
        Hide();
        if (ret != null)
        {
            ret(val);
        }
    }
}
