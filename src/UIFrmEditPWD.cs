/*
 * Sends a new password as edit type 1.
 */
using UnityEngine;

/// <summary>
/// Edits a new password (edit type 1).
/// </summary>
public class UIFrmEditPWD : UIFrmBase
{
    [SerializeField]
    private UIInput inputPwd;

    public void sm_ok_click()
    {
        string val = inputPwd.value.Trim();
        // Blank input keeps the window open and sends nothing; otherwise the trimmed text is sent.
        if (val.Length == 0)
        {
            return;
        }
        Hide();
        UIManage.Self.ChangeUserInfo(1, val);
    }

    public void sm_close_click()
    {
        Hide();
    }
}
