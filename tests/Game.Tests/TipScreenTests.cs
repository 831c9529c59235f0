/*
 * Opens each tip screen the way UIManage does, through ResHelper by type name and parented under a
 * new root. It then checks the message text, visibility over pumped frames and the result that
 * buttons raise.
 */
using UnityEngine;
using Xunit;

// The tip and notice screens that stand alone, opened as UIManage opens them: loaded by name, put under the root, shown.
public class TipScreenTests
{
    static T Open<T>() where T : UIFrmBase
    {
        // Each open resets the engine, so each test gets a fresh root and screen.
        Engine.Reset();
        T frm = ResHelper.Self.LoadUIFrm<T>(typeof(T).ToString());
        frm.SetParent(new GameObject("root").transform);
        return frm;
    }

    static string Label(Component frm, string path)
    {
        return frm.transform.Find(path).GetComponent<UILabel>().text;
    }

    [Fact]
    public void TimedTipHidesAfterItsTime()
    {
        UIFrmTips frm = Open<UIFrmTips>();
        frm.Show("请稍候", 0.5f);
        Assert.True(frm.Visible);
        Assert.Equal("请稍候", Label(frm, "lbMsg"));
        // Thirty frames are expected to outlast the 0.5-second display time.
        Engine.RunFrames(30);
        Assert.False(frm.Visible);
    }

    [Fact]
    public void WaitTipStaysUntilHidden()
    {
        UIFrmTips frm = Open<UIFrmTips>();
        frm.Show("正在登录", 0.5f);
        // A second Show with -1 and true replaces the timed display, so the earlier 0.5 seconds no
        // longer hides the tip.
        frm.Show("正在登录", -1f, true);
        Engine.RunFrames(100);
        Assert.True(frm.Visible);
        frm.Hide();
        Assert.False(frm.Visible);
    }

    [Fact]
    public void ModalTipOkRaisesZeroAndHides()
    {
        UIFrmTipsModal frm = Open<UIFrmTipsModal>();
        int ret = -1;
        frm.OnOperRet += v => ret = v;
        frm.Show("分享失败");
        Assert.Equal("分享失败", Label(frm, "lbMsg"));
        frm.sm_ok_click();
        // OK raises 0 through OnOperRet before the tip hides.
        Assert.Equal(0, ret);
        Assert.False(frm.Visible);
    }

    [Fact]
    public void PayFinishShowsTheCoinsReceived()
    {
        UIFrmpay_finish frm = Open<UIFrmpay_finish>();
        frm.Show(1, 5000L);
        Assert.True(frm.Visible);
        // The amount is shown as a plain number, with no grouping.
        Assert.Equal("5000", Label(frm, "lbCoin"));
    }
}
