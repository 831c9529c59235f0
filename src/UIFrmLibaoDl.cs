using UnityEngine;

/// <summary>
/// Offers a gift pack: buying raises 1, closing raises 0.
/// </summary>
public class UIFrmLibaoDl : UIFrmBase
{
    /// <summary>
    /// Raised with 1 (buy) or 0 (decline); the handlers are cleared once it fires.
    /// </summary>
    public event UIFrmOperRet OnOperRet;

    [SerializeField]
    private UILabel lbMoney;

    /// <summary>
    /// slot 1 offers arr11, otherwise arr12.
    /// </summary>
    public void Show(Json_GetPrize_LoginPrize libao, int slot)
    {
        Login_InputInfo gift = slot == 1 ? libao.arr11 : libao.arr12;
        lbMoney.text = gift.m + ConstString.Constring.strYuan;
        base.Show();
    }

    public void sm_buy_click()
    {
        operRet(1);
    }

    public void sm_close_click()
    {
        operRet(0);
    }

    private void operRet(int val)
    {
        UIFrmOperRet ret = OnOperRet;
        OnOperRet = null;
        Hide();
        if (ret != null)
        {
            ret(val);
        }
    }
}
