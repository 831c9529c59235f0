/*
 * One selectable head image in the head-editing form. SetInit turns the zero-based index into a
 * one-based id, which is used both to load the image and to report the choice.
 */
using UnityEngine;

public class headImgItem : MonoBehaviour
{
    private int headid = 0;
    private UIFrmEditHead frmhead = null;

    [SerializeField]
    private UITexture headImg;

    [SerializeField]
    private UIToggle checkBox;

    public void SetInit(UIFrmEditHead frm, int head)
    {
        // E.g. index 0 loads and reports head 1.
        headid = head + 1;
        frmhead = frm;
        headImg.mainTexture = ResHelper.Self.GetHeadImg(headid.ToString());
    }

    public void sm_item_click()
    {
        // Reports only when the toggle is on, so unchecking it does nothing.
        if (checkBox.value == true)
            frmhead.SetHeadEdit(headid);

    }


}
