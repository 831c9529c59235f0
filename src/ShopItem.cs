/*
 * A shop row read from XML whose icon is fetched lazily. GetShopIco passes GameWWW a local path
 * and a URL, both ending in ico, and returns null while the image is pending. GetimgCallback
 * stores the texture and raises ShopConfig.DownIco so views can redraw.
 */
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// 商品(配置行)
/// </summary>
public class ShopItem
{
    public int Itemid;
    public int Srcid;       //对应的物品(ItemSrc)
    public string ItemName;
    public string Shopdesc;
    public int CoinType;    //价格的货币类型
    public int CoinVal;     //价格
    public string ico;      //图标名

    [XmlIgnore]
    private Texture2D Texture = null;

    /// <summary>
    /// 图标; 下载中返回 null, 下载完成后触发 ShopConfig.DownIco
    /// </summary>
    public Texture GetShopIco()
    {
        if (Texture == null)
        {
            string url = GameConfig.URL_ShopIco + ico;
            string localPath = GameConfig.ImgDataPath + ico;
            Texture2D tex = GameWWW.GetTexture(localPath, url, null, GetimgCallback);
            if (tex != null)
            {
                Texture = tex;
            }
        }
        return Texture;
    }

    private void GetimgCallback(int ret, Texture2D Tex, System.Object arg)
    {
        // A failed download leaves Texture null, so the next GetShopIco call requests the icon
        // again.
        if (ret == 0)
        {
            Texture = Tex;
            ShopConfig.OnDownIco(this);
        }
    }
}
