/*
 * A clickable icon that shows progress toward the current room's box. BaoXiangManager creates it
 * and calls Show after every progress update; Show reads the manager's Done and Need and switches
 * the glow and sprite. Clicking opens the manager's window, but only when daily claims remain and
 * all four data sets have arrived.
 */
using UnityEngine;

public class BaoXiangIcon : MonoBehaviour
{
    [SerializeField] private UISprite guangSprite;
    [SerializeField] private TweenRotation tweenGuang;
    [SerializeField] private UISprite boxIconSprite;

    [SerializeField] private UILabel jushuLabel;
    private string jushuTxt = string.Empty;

    void Awake()
    {
		// The label text from the prefab is kept as a format template, so each Show fills in the
		// original pattern rather than the already formatted text.
		jushuTxt = jushuLabel.text;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
		// When this setting is zero or below, Show does nothing, so the icon is not activated
		// here.
		if (GameConfig.LoginSelEnable <= 0) {
			return;
		}
        gameObject.SetActive(true);
        int done = BaoXiangManager.Self.Done;
        int need = BaoXiangManager.Self.Need;
        Debug.Log("BaoXiangIcon.Show: done=" + done + ", need=" + need);
        // The need > 0 test keeps the zero/zero state, which is set when no claims are left, from
        // showing as done.
        SetState(need > 0 && done >= need);
		jushuLabel.text = string.Format (jushuTxt, Mathf.Min(done, need), need);
    }

    public void SetState(bool isDone)
    {
        guangSprite.gameObject.SetActive(isDone);
        tweenGuang.enabled = isDone;
        boxIconSprite.spriteName = GetIconName(isDone);
    }

    private string GetIconName(bool isDone)
    {
        BaoXiangBoxInfo info = BaoXiangManager.Self.getBoxInfoCurRoom();
        if (info == null) return string.Empty;
        // For example, a type 1 box that is done gives "jushubaoxiang_2"; any other type gives
        // "shengjubaoxiang_" plus "1" or "2".
        return string.Format("{0}{1}", info.type == 1 ? TYPE_1 : TYPE_2, isDone ? "2" : "1");
    }

    private static string TYPE_1 = "jushubaoxiang_";
    private static string TYPE_2 = "shengjubaoxiang_";

    public void SetParent(Transform parent)
    {
        this.transform.parent = parent;
        transform.localScale = new Vector3(1, 1, 1);
    }

    public void OnClick()
    {
        if(BaoXiangManager.Self.IsOverMaxTime) {
			UIManage.Self.GetFrm<UIFrmTipsModal>().Show("今日宝箱领取次数已达上限，\n请去其他场次领取宝箱。");
            return;
        }
        // The window needs box info, progress config, user progress and prize data, so the click
        // is ignored until all have arrived.
        if (BaoXiangManager.Self.BoxInfoList.Count == 0 || BaoXiangManager.Self.JdConfList.Count == 0 || BaoXiangManager.Self.UserJd == null || BaoXiangManager.Self.BoxPrizeData == null)
        {
            return;
        }
        BaoXiangManager.Self.Frm.Show();
    }
}
