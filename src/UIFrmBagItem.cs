using UnityEngine;

/// <summary>
/// The player's items: each item held with its count.
/// </summary>
public class UIFrmBagItem : UIFrmBase
{
    [SerializeField]
    private UILabel lbItems;

    public override void Show()
    {
        base.Show();
        string text = string.Empty;
        foreach (ItemSrc item in Desk.Players[0].Bag.ItemList)
        {
            text += item.SrcName + " x" + item.Count + "\n";
        }
        lbItems.text = text.TrimEnd('\n');
    }

    public void sm_close_click()
    {
        Hide();
    }
}
