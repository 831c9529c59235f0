/*
 * Shows one shop entry from a ShopItem and opens the buy form when clicked. Init subscribes to
 * ShopConfig.DownIco once. When an icon finishes downloading, the item with the same Itemid
 * refreshes its texture and attaches a grade marker. OnDestroy removes the subscription.
 */
using UnityEngine;

public class UIShopItem : MonoBehaviour
{
    /// <summary>
    /// 物品名称
    /// </summary>
    [SerializeField]
    private UILabel lbName;
    /// <summary>
    /// 描述
    /// </summary>
    [SerializeField]
    private UILabel lbDesc;
    /// <summary>
    /// 所需金币
    /// </summary>
    [SerializeField]
    private UILabel lbCoin;

    /// <summary>
    /// 图片
    /// </summary>
    [SerializeField]
    private UITexture TexIco;

    /// <summary>
    /// 消费类型
    /// </summary>
    [SerializeField]
    private UISprite TexCoin;

    /// <summary>
    /// 商品详细
    /// </summary>
    private ShopItem shopItem;
    /// <summary>
    /// Stops a second subscription when Init is called again on a reused item.
    /// </summary>
    private bool IsAddEvent = false;

    public void Init(ShopItem item)
    {
        if (IsAddEvent == false)
        {
            ShopConfig.DownIco += new EventDownShopItemIco(ShopConfig_DownIco);
            IsAddEvent = true;
        }
        shopItem = item;

        lbName.text = shopItem.ItemName;
        lbDesc.text = shopItem.Shopdesc;
        lbCoin.text = shopItem.CoinVal.ToString();   
        TexIco.mainTexture = shopItem.GetShopIco();
        // The icon is forced to 60x60 whatever the texture's size.
        TexIco.height = 60;
        TexIco.width = 60;
        
    }

    private void ShopConfig_DownIco(ShopItem item)
    {
        // Disabled or inactive items ignore the event and keep their old texture until Init runs
        // again.
        if (enabled && gameObject.activeSelf == true)
        {
            if (item.Itemid == shopItem.Itemid)
            {
                TexIco.mainTexture = item.GetShopIco();
                Transform t = ResHelper.Self.AddItemGradeToUI(item.Itemid, TexIco.transform, TexIco.width, TexIco.height);
                if (t != null)
                {
                    // Puts the marker half the icon width to the right, e.g. x 30 for a 60-wide
                    // icon, and 3 units down.
                    t.localPosition = new Vector3(TexIco.width/2, -3f, 0);
                }
            }
        }
    }

    public void BtnBuy_OnClick()
    {
        UIManage.Self.GetFrm<UIFrmShopBuyItem>().ShowBuyItem(shopItem);
    }

    void OnDestroy()
    {
        ShopConfig.DownIco -= new EventDownShopItemIco(ShopConfig_DownIco);
    }
}
