/*
 * Trims both typed passwords, stops when they are empty or differ, and otherwise hides itself and
 * asks UIManage to change the password with edit type 1.
 */
using UnityEngine;

/// <summary>
/// Sets the account's password, typed twice (edit type 1).
/// </summary>
public class UIFrmEditUser : UIFrmBase
{
    [SerializeField]
    private UIInput inputPwd;

    [SerializeField]
    private UIInput inputPwd2;

    public void sm_ok_click()
    {
        string val = inputPwd.value.Trim();
        if (val.Length == 0 || val != inputPwd2.value.Trim())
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
