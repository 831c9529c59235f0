/*
 * Tells the player a recharge finished by showing the currency's icon and the amount; OK hides the
 * form, then reports 0 through OnOperRet.
 */
using UnityEngine;

/// <summary>
/// 充值完成提示
/// </summary>
public class UIFrmpay_finish : UIFrmBase
{
    [SerializeField]
    private UILabel lbCoin;
    /// <summary>
    /// 货币类型图标
    /// </summary>
    [SerializeField]
    private UISprite spCoin;

    public event UIFrmOperRet OnOperRet;

    public void Show(int cointype, long coinval)
    {
        base.Show();
        // The sprite is picked by name, so type 2 needs a sprite called "coin2" in the atlas.
        spCoin.spriteName = "coin" + cointype.ToString();
        lbCoin.text = coinval.ToString();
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
