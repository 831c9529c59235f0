/*
 * One treasure chest slot. Show records the slot index and the isOpened flag and switches the
 * visuals to match. OnClick then uses the same flag to choose between claiming the reward through
 * BaoXiangManager and asking its window to show the prize details for this index. The Idx property
 * lets other code find the slot again.
 */
using UnityEngine;

/// <summary>
/// 一个宝箱：可开启时显示关着的箱子，点击开箱；否则显示箱中奖品，点击看奖品说明
/// </summary>
public class UIBaoXiangItem : MonoBehaviour
{
    [SerializeField]
    private UISprite box;
    [SerializeField]
    private UITexture item;
    [SerializeField]
    private UILabel itemDesc;

    private int idx;
    private bool isOpened;

    public int Idx
    {
        get { return idx; }
    }

    public void Show(int idx, BaoXiangBoxPrize prize, bool isOpened)
    {
        Show(idx, prize, isOpened, false);
    }

    /// <summary>
    /// showAni grows the chest in from nothing, after a refresh.
    /// </summary>
    public void Show(int idx, BaoXiangBoxPrize prize, bool isOpened, bool showAni)
    {
        this.idx = idx;
        this.isOpened = isOpened;
        // isOpened picks which half is visible: true shows only the closed box sprite, and false
        // shows the prize texture with its label.
        box.gameObject.SetActive(isOpened);
        item.gameObject.SetActive(!isOpened);
        itemDesc.gameObject.SetActive(!isOpened);
        if (!isOpened)
        {
            // The prize icon and text are filled only while they are visible, and the 90 is passed
            // to AddItemToUI as it stands.
            ResHelper.Self.AddItemToUI(prize.item, item, 90);
            itemDesc.text = string.Format("{0} x {1}", ResHelper.Self.GetItemName(prize.item), prize.val);
        }
        if (showAni)
        {
            // The scale set in the scene is read before it is zeroed, so the 0.3 second tween
            // grows the chest from nothing back to that size.
            Vector3 scale = transform.localScale;
            transform.localScale = Vector3.zero;
            TweenScale.Begin(gameObject, 0.3f, scale);
        }
    }

    public void OnClick()
    {
        if (isOpened)
        {
            BaoXiangManager.Self.getReward(idx);
        }
        else
        {
            BaoXiangManager.Self.Frm.ShowDetail(idx);
        }
    }
}
