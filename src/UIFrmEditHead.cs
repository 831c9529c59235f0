/*
 * Lets the player pick one of the head items, and sends the chosen head id as edit type 3.
 */
using UnityEngine;

/// <summary>
/// Picks one of the built-in heads (edit type 3).
/// </summary>
public class UIFrmEditHead : UIFrmBase
{
    [SerializeField]
    private headImgItem[] heads;

    private bool haveList = false;

    public override void Show()
    {
        base.Show();
        // haveList makes sure each head item gets this window and its index only on the first
        // Show.
        if (!haveList)
        {
            haveList = true;
            for (int i = 0; i < heads.Length; i++)
            {
                heads[i].SetInit(this, i);
            }
        }
    }

    public void SetHeadEdit(int headid)
    {
        Hide();
        UIManage.Self.ChangeUserInfo(3, headid.ToString());
    }

    public void sm_close_click()
    {
        Hide();
    }
}
