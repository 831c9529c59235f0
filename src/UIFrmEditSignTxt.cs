/*
 * Sends a new signature as edit type 4.
 */
using UnityEngine;

/// <summary>
/// Edits the signature text (edit type 4).
/// </summary>
public class UIFrmEditSignTxt : UIFrmBase
{
    [SerializeField]
    private UIInput inputSign;

    public void sm_ok_click()
    {
        string val = inputSign.value.Trim();
        // Blank input keeps the window open and sends nothing; otherwise the trimmed text is sent.
        if (val.Length == 0)
        {
            return;
        }
        Hide();
        UIManage.Self.ChangeUserInfo(4, val);
    }

    public void sm_close_click()
    {
        Hide();
    }
}
