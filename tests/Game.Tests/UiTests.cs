/*
 * Checks how windows under one root share the backdrop and layers: the backdrop follows the top
 * window that uses one, and showing a window hides only the others of its layer.
 */
using UnityEngine;
using Xunit;

public class UiTests
{
    // As UIManage.GetFrm does: the screen's view instantiated, then parented under the root.
    static T Frm<T>(Transform root) where T : UIFrmBase
    {
        // Loaded by its type's name, then parented under the given root.
        T frm = ResHelper.Self.LoadUIFrm<T>(typeof(T).ToString());
        frm.SetParent(root);
        return frm;
    }

    [Fact]
    public void BackdropStaysUnderTheTopWindowWithABackdrop()
    {
        Engine.Reset();
        Transform root = new GameObject("root").transform;
        UIFrmGetCoin coin = Frm<UIFrmGetCoin>(root);
        UIFrmGirlTips tips = Frm<UIFrmGirlTips>(root);
        int coinDepth = coin.GetComponent<UIPanel>().depth;

        coin.Show(100);
        // Showing a window with a backdrop creates the backCollider clone under the root, one
        // depth below that window.
        UIPanel back = root.Find("backCollider(Clone)").GetComponent<UIPanel>();
        Assert.Equal(coinDepth - 1, back.depth);

        int hides = 0, ret = -1;
        tips.eventFrmHide += () => hides++;
        tips.OnOperRet += v => ret = v;
        tips.Show(2, "msg", 2);
        Assert.Equal(tips.GetComponent<UIPanel>().depth - 1, back.depth);
        // Cancel raises 1 and one hide event, and the backdrop drops back under the coin window.
        tips.sm_cancel_click();
        Assert.Equal(new[] { 1, 1 }, new[] { ret, hides });
        Assert.Equal(coinDepth - 1, back.depth);

        tips.Show(2, "msg");
        tips.Hide();
        // A direct Hide leaves the count at 1, so only the cancel path raised the hide event.
        Assert.Equal(1, hides);
        coin.Hide();
        // Once no window with a backdrop is visible, the backdrop is turned off.
        Assert.False(back.gameObject.activeSelf);
    }

    [Fact]
    public void ShowingAWindowHidesTheOthersOfItsLayerOnly()
    {
        Engine.Reset();
        Transform root = new GameObject("root").transform;
        UIFrmBG bg = Frm<UIFrmBG>(root);
        UIFrmGetCoin coin = Frm<UIFrmGetCoin>(root);
        UIFrmInputNum input = Frm<UIFrmInputNum>(root);

        bg.Show(true);
        coin.Show(5);
        input.Show("title", "", "", null, null, null);
        // Showing the input window hides the coin window but leaves the background shown.
        Assert.Equal(new[] { true, false, true }, new[] { bg.Visible, coin.Visible, input.Visible });
    }
}
