/*
 * Buy window for one shop item. ShowBuyItem resets the count to 1. The add and sub buttons change
 * the count, and buy either sends the 2_70 request or opens the pay screen. The server's 2_70
 * reply, received through the static event, shows the result or the error.
 */
using UnityEngine;

/// <summary>
/// 购买商品：数量加减，货币不够时去充值；买到后显示购买结果
/// </summary>
public class UIFrmShopBuyItem : UIFrmBase
{
    [SerializeField]
    private UILabel lbName;
    [SerializeField]
    private UILabel lbDesc;
    [SerializeField]
    private UILabel lbCount;
    [SerializeField]
    private UILabel lbCoin;
    [SerializeField]
    private UITexture TexIco;

    private ShopItem shopItem;
    private int count = 1;

    /// <summary>
    /// The handler is added in Awake and removed in OnDestroy, so the static event does not keep
    /// calling a destroyed window.
    /// </summary>
    void Awake()
    {
        MessageLogic.event_DecodeMsg_2_70 += new Event_DecodeMsg_2_70(MessageLogic_event_DecodeMsg_2_70);
    }

    void OnDestroy()
    {
        MessageLogic.event_DecodeMsg_2_70 -= new Event_DecodeMsg_2_70(MessageLogic_event_DecodeMsg_2_70);
    }

    /// <summary>
    /// 购买的结果: 买到时显示购买结果, 否则显示服务器给的原因
    /// </summary>
    void MessageLogic_event_DecodeMsg_2_70(int ret, int itemid, int num, int cointype, int coinval, string desc)
    {
        // A ret of 1 means success. Find returns null when no shop row has that itemid, and that
        // null is passed on as it is.
        if (ret == 1)
        {
            ShopItem item = GameConfig.ShopList.Find(s => s.Itemid == itemid);
            UIManage.Self.GetFrm<UIFrmBuyResult>().Show(item, num, cointype, coinval, desc);
        }
        else
        {
            // Style 0 shows the error picture together with the server's text.
            UIManage.Self.GetFrm<UIFrmGirlTips>().Show(0, desc);
        }
    }

    /// <summary>
    /// item may be null (no shop row sells it); nothing is shown then.
    /// </summary>
    public void ShowBuyItem(ShopItem item)
    {
        if (item == null)
        {
            return;
        }
        base.Show();
        shopItem = item;
        count = 1;
        lbName.text = item.ItemName;
        lbDesc.text = item.Shopdesc;
        TexIco.mainTexture = item.GetShopIco();
        ShowCount();
    }

    private void ShowCount()
    {
        lbCount.text = count.ToString();
        // The price is CoinVal times count, followed by the coin name indexed by CoinType. For
        // example, 50 × 3 gives "150" and then the name.
        lbCoin.text = (shopItem.CoinVal * count).ToString() + ConstString.CoinName[shopItem.CoinType];
    }

    public void sm_add_click()
    {
        count++;
        ShowCount();
    }

    public void sm_sub_click()
    {
        // The count never drops below 1.
        if (count > 1)
        {
            count--;
            ShowCount();
        }
    }

    public void sm_buy_click()
    {
        Hide();
        Player p = Desk.Players[0];
        // CoinType 1 is paid from m_Coin1, and every other type is checked against m_Coin0.
        long have = shopItem.CoinType == 1 ? p.m_Coin1 : p.m_Coin0;
        // The price is cast to long before multiplying, so a large count does not overflow int in
        // this comparison.
        if (have < (long)shopItem.CoinVal * count)
        {
            UIManage.Self.ShowChongzhi();
        }
        else
        {
            // The server takes the price in the item's coin; its 2_70 reply applies it.
            MessageLogic.SendMsg_2_70(shopItem.Itemid, count);
        }
    }

    public void sm_close_click()
    {
        Hide();
    }
}
