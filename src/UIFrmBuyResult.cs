/*
 * Shows a purchase result: base Show opens the frame, then it fills the item name with "x count",
 * sets the given description and a 60-by-60 shop icon.
 */
using UnityEngine;

public class UIFrmBuyResult : UIFrmBase 
{
    [SerializeField]
    UILabel lbName;
    [SerializeField]
    UILabel lbDesc;
    [SerializeField]
    UITexture UITextureItem;  
  
	public void Show(ShopItem item,int count,int cointype,int coinval,string desc)
	{
        base.Show();
        lbName.text = item.ItemName + "  x" + count;
        lbDesc.text = desc;
		ItemSrc itemSrc = GameConfig.SrcItemList.GetSrcItemById(item.Srcid);
		UITextureItem.mainTexture = item.GetShopIco();
		UITextureItem.height = 60;
		UITextureItem.width = 60;

	}
	public void HiddenBuyResult()
	{
		Hide();
	}
}
