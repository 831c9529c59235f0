/*
 * Share-for-a-prize window. Show fills the labels right away when ShareManager already has data
 * and calls Init either way. InitCallback and SetComplete redraw the buttons from ShareManager's
 * prize flags, and the buttons start the native share or claim the prize.
 */
using System;
using UnityEngine;

/// <summary>
/// 分享有奖：打开时向 ShareManager 取分享数据，分享成功后可领奖
/// </summary>
public class UIFrmShare : UIFrmBase
{
    [SerializeField]
    private UILabel lbTitle;
    [SerializeField]
    private UILabel lbText;
    [SerializeField]
    private UILabel lbPrize;
    [SerializeField]
    private GameObject btnShare;
    [SerializeField]
    private GameObject btnGet;

    public override void Show()
    {
        base.Show();
        // When ShareManager is already initialized, the cached data is drawn at once; Init is
        // still called on every Show.
        if (ShareManager.Self.IsInited)
        {
            InitCallback();
        }
        ShareManager.Self.Init();
    }

    /// <summary>
    /// Share data has arrived.
    /// </summary>
    public void InitCallback()
    {
        ShareInitData data = ShareManager.Self.Data;
        // When info is null, the title and text keep their previous values.
        if (data.info != null)
        {
            lbTitle.text = data.info.title;
            lbText.text = data.info.text;
        }
        string prize = string.Empty;
        // Each prize becomes one line of the form "name xN", and the trailing newline is left in.
        foreach (SharePrize p in data.prize)
        {
            prize += ResHelper.Self.GetItemName(p.id) + " x" + p.num.ToString() + "\n";
        }
        lbPrize.text = prize;
        ShowState();
    }

    /// <summary>
    /// Shared: the prize can be claimed.
    /// </summary>
    public void SetComplete()
    {
        ShowState();
    }

    private void ShowState()
    {
        // The share button shows only while the prize is neither claimable nor claimed. The get
        // button shows while the prize is claimable.
        btnShare.SetActive(!ShareManager.Self.IsPrizeCanGet && !ShareManager.Self.IsPrizeGet);
        btnGet.SetActive(ShareManager.Self.IsPrizeCanGet);
    }

    /// <summary>
    /// The host's share SDK answers by a message to UIManage.shareCallBack.
    /// </summary>
    public void sm_share_click()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(HallConfig.packageName))
        {
            // A raw class handle of 0 means the Java class behind the package name could not be
            // used, so nothing is shared.
            if (jc.GetRawClass().ToInt32() == 0)
            {
                return;
            }
            // An exception thrown by the Java call is logged and not passed on.
            try
            {
                ShareInfo info = ShareManager.Self.Data.info;
                jc.CallStatic("Share", info.title, info.text, info.url);
            }
            catch (Exception e)
            {
                Debug.LogError("UIFrmShare.sm_share_click: " + e.Message);
            }
        }
    }

    public void sm_get_click()
    {
        ShareManager.Self.GetPrize();
    }

    public void sm_close_click()
    {
        Hide();
    }
}
