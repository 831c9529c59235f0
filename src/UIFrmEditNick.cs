/*
 * Sends a new nick as edit type 2.
 */
using UnityEngine;

/// <summary>
/// Edits the nick (edit type 2).
/// </summary>
public class UIFrmEditNick : UIFrmBase
{
    [SerializeField]
    private UIInput inputNick;

    public void sm_ok_click()
    {
        string val = inputNick.value.Trim();
        // Blank input keeps the window open and sends nothing; otherwise the trimmed text is sent.
        if (val.Length == 0)
        {
            return;
        }
        Hide();
        UIManage.Self.ChangeUserInfo(2, val);
    }

    public void sm_close_click()
    {
        Hide();
    }
}
