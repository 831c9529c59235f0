/// <summary>
/// 商品图标下载完成
/// </summary>
public delegate void EventDownShopItemIco(ShopItem item);
