/*
 * Shows a player's head, nick, id, coins, VIP level and signature. Its buttons open the matching
 * edit windows.
 */
using UnityEngine;

/// <summary>
/// 玩家资料
/// </summary>
public class UIFrmPlayerinfo : UIFrmBase
{
    [SerializeField]
    private UITexture headImg;
    [SerializeField]
    private UILabel lbNick;
    [SerializeField]
    private UILabel lbID;
    [SerializeField]
    private UILabel lbCoin;
    [SerializeField]
    private UILabel lbVip;
    [SerializeField]
    private UILabel lbSign;

    public void Show(Player info)
    {
        // The window is shown first and then filled from info, so the labels hold the data as it
        // was at opening time.
        base.Show();
        headImg.mainTexture = ResHelper.Self.GetHeadImg(info.HeadImgName);
        lbNick.text = info.Nick;
        lbID.text = info.Uid.ToString();
        lbCoin.text = info.m_Coin0.ToString();
        lbVip.text = info.VipLevel.ToString();
        lbSign.text = info.Autograph;
    }

    /// <summary>
    /// The edit buttons do not hide this window, so the editor opens over it.
    /// </summary>
    public void sm_head_click()
    {
        UIManage.Self.ShowEditHead();
    }

    public void sm_nick_click()
    {
        UIManage.Self.ShowEditNick();
    }

    public void sm_sign_click()
    {
        UIManage.Self.ShowEditSignTxt();
    }

    public void sm_pwd_click()
    {
        UIManage.Self.ShowEditPWD();
    }

    /// <summary>
    /// ShowPlayerInfo hid the lobby bars, so closing in the lobby brings them back.
    /// </summary>
    public void sm_close_click()
    {
        Hide();
        // The lobby bars are restored only when the current scene is the hall.
        if (UIManage.Self.CurrScene == (int)RoomCutScene.inHall)
        {
            UIManage.Self.ShowRoom();
        }
    }
}
