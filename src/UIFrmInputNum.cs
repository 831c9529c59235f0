/*
 * Each Show replaces the title, the starting value, the description and the three delegates, so
 * every caller brings its own checks and callback.
 */
using UnityEngine;

/// <summary>
/// An input box: the value is checked on confirm and handed to the callback.
/// </summary>
public class UIFrmInputNum : UIFrmBase
{
    [SerializeField]
    protected UILabel lbTitle;

    [SerializeField]
    protected UILabel lbDes;

    [SerializeField]
    protected UIInput inputVal;

    private CheckVal checkIn;
    private CheckRet checkRet;
    private InputNumClose callback;

    public void Show(string title, string val, string des, CheckVal checkIn, CheckRet checkret, InputNumClose callback)
    {
        lbTitle.text = title;
        inputVal.value = val;
        lbDes.text = des;
        this.checkIn = checkIn;
        this.checkRet = checkret;
        this.callback = callback;
        base.Show();
    }

    public void sm_ok_click()
    {
        string val = inputVal.value;
        // Both checks run in order on the raw, untrimmed text. A null check is skipped, and either
        // check returning false leaves the box open.
        if (checkIn != null && !checkIn(val))
        {
            return;
        }
        if (checkRet != null && !checkRet(val))
        {
            return;
        }
        // The box is hidden before the callback runs, so the callback may open it again.
        Hide();
        if (callback != null)
        {
            callback(val);
        }
    }

    public void sm_close_click()
    {
        Hide();
    }
}
