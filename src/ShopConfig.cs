using System.Collections.Generic;

/// <summary>
/// 商城配置
/// </summary>
public class ShopConfig
{
    /// <summary>
    /// 商品图标下载完成
    /// </summary>
    public static event EventDownShopItemIco DownIco;

    public static void OnDownIco(ShopItem item)
    {
        if (DownIco != null)
        {
            DownIco(item);
        }
    }

    /// <summary>
    /// 用该货币出售该物品的商品, 没有时返回 null
    /// </summary>
    public static ShopItem GetShopItemByCointype(List<ShopItem> list, int cointype, int itemid)
    {
        return list.Find(item => item.CoinType == cointype && item.Srcid == itemid);
    }
}
