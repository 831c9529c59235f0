using UnityEngine;

/// <summary>
/// 购买商品：数量加减，货币不够时去充值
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
        lbCoin.text = (shopItem.CoinVal * count).ToString() + ConstString.CoinName[shopItem.CoinType];
    }

    public void sm_add_click()
    {
        count++;
        ShowCount();
    }

    public void sm_sub_click()
    {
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
        long have = shopItem.CoinType == 1 ? p.m_Coin1 : p.m_Coin0;
        if (have < (long)shopItem.CoinVal * count)
        {
            UIManage.Self.ShowChongzhi();
        }
        else
        {
            // Pays the price in the item's coin for the item; the 2_77 reply applies the coins.
            MessageLogic.SendMsg_2_77(shopItem.CoinType, shopItem.CoinVal * count, shopItem.Srcid);
        }
    }

    public void sm_close_click()
    {
        Hide();
    }
}
