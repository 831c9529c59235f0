/*
 * Shop list: Show makes one UIShopItem row for each GameConfig.ShopList entry, creating rows only
 * the first time they are needed and reusing them afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 商城：每个 GameConfig.ShopList 商品一行 UIShopItem
/// </summary>
public class UIFrmShop : UIFrmBase
{
    [SerializeField]
    private Transform list;

    private List<UIShopItem> itemArr = new List<UIShopItem>();
    private const float ItemHeight = 90f;

    public override void Show()
    {
        base.Show();
        List<ShopItem> shopList = GameConfig.ShopList;
        for (int i = 0; i < shopList.Count; i++)
        {
            // A new row is created only when the list has more entries than any earlier opening
            // had.
            if (i >= itemArr.Count)
            {
                GameObject go = Instantiate(Resources.Load("UIPrefabs/UIShopItem")) as GameObject;
                go.transform.parent = list;
                go.transform.localScale = Vector3.one;
                // Rows are stacked downward 90 units apart, so the third row (index 2) sits at y =
                // -180.
                go.transform.localPosition = new Vector3(0f, -i * ItemHeight, 0f);
                itemArr.Add(go.GetComponent<UIShopItem>());
            }
            itemArr[i].gameObject.SetActive(true);
            itemArr[i].Init(shopList[i]);
        }
        // Rows left over from a longer list are hidden, not destroyed.
        for (int i = shopList.Count; i < itemArr.Count; i++)
        {
            itemArr[i].gameObject.SetActive(false);
        }
    }

    public void sm_close_click()
    {
        Hide();
    }
}
