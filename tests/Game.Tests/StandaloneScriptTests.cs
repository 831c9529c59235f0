/*
 * Runs single scripts on plain GameObjects, with no hall or server, and checks what each one does
 * to its target or child objects after clicks, values or pumped frames.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// The src/ scripts that need only the engine, NGUI and DOTween stand-ins.
public class StandaloneScriptTests
{
    public StandaloneScriptTests()
    {
        // xUnit creates a new instance for each test, so every test starts on a reset engine.
        Engine.Reset();
    }

    [Fact]
    public void LanguageSelectionSwitchesTheLanguageFromItsPopupList()
    {
        GameObject go = new GameObject("language");
        go.AddComponent<LanguageSelection>();
        UIPopupList list = go.GetComponent<UIPopupList>();
        list.items.Add("English");
        list.items.Add("中文");
        // One frame lets the component start up before the popup's value is changed.
        Engine.Frame();

        // Setting the value alone must switch the localization language.
        list.value = "中文";

        Assert.Equal("中文", Localization.language);
    }

    [Fact]
    public void UIButtonActivateSetsItsTargetsStateOnEveryClick()
    {
        GameObject target = new GameObject("target");
        UIButtonActivate button = new GameObject("button").AddComponent<UIButtonActivate>();
        button.target = target;
        button.state = false;

        button.gameObject.SendMessage("OnClick");
        // Two clicks leave the target inactive, which shows each click sets state rather than
        // flipping it.
        button.gameObject.SendMessage("OnClick");

        Assert.False(target.activeSelf);
    }

    [Fact]
    public void RotationAniTurnsHalfADegreeEverySecondFixedStep()
    {
        RotationAni ani = new GameObject("ani").AddComponent<RotationAni>();

        // Ten frames are expected to turn the object by 2.5 degrees around z, checked to 3 decimal
        // places.
        Engine.RunFrames(10);

        Assert.Equal(2.5f, ani.transform.localRotation.eulerAngles.z, 3);
    }

    [Fact]
    public void SetBtnColorGivesTheLabelTheBlueOutline()
    {
        UILabel label = new GameObject("label").AddComponent<UILabel>();

        // With mode 1 the label's effect colour is set to RGB 5, 42, 62.
        UIHelper.SetBtnColor(label, null, 1);

        Assert.Equal((Color)new Color32(5, 42, 62, 255), label.effectColor);
    }

    [Fact]
    public void GameLabaScrollsQueuedMessagesOneAtATimeThenGoesIdle()
    {
        uiGameLaba laba = new GameObject("laba").AddComponent<uiGameLaba>();
        Engine.Wire(laba);
        Transform txt = laba.transform.Find("txtmsg");
        // The tween is added disabled before the first frame, so the label's position does not
        // move during the test.
        txt.gameObject.AddComponent<TweenPosition>().enabled = false;
        Engine.Frame();
        UILabel label = txt.GetComponent<UILabel>();
        UISprite back = laba.transform.Find("backimg").GetComponent<UISprite>();

        laba.AddMessage("一号");
        laba.AddMessage("二号");
        // The first message shows at once; the second waits in the queue.
        Assert.Equal("一号", label.text);
        Assert.True(back.enabled);

        // About 530 frames let one message finish scrolling, after which the next one is shown.
        Engine.RunFrames(530);
        Assert.Equal("二号", label.text);
        Engine.RunFrames(530);
        Assert.Equal("", label.text);
        // With the queue empty, the text is cleared and the backdrop is turned off.
        Assert.False(back.enabled);
    }

    [Fact]
    public void FenItemShowsTheScoreThenRemovesItselfWhenItsSequenceEnds()
    {
        GameObject go = new GameObject("PiaoFen");
        uiFenItem item = go.AddComponent<uiFenItem>();
        Engine.Wire(item);
        UILabel number = go.transform.Find("lbTxt").GetComponent<UILabel>();

        // The instance Show is private, so it is called by reflection with a name and a score of
        // 8.
        typeof(uiFenItem).GetMethod("Show", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(item, new object[] { "清一色", 8L });
        Assert.Equal("+8", number.text);
        Engine.RunFrames(50);
        // A destroyed object compares equal to null through Unity's equality, so this checks the
        // item is still alive after 50 frames.
        Assert.False(go == null);

        Engine.RunFrames(50);
        Assert.True(go == null);
    }

    [Fact]
    public void FenItemShowsAZeroScoreAsPlusZero()
    {
        GameObject seat = new GameObject("seat");

        // The static Show puts a new item under the seat as its first child.
        uiFenItem.Show(seat.transform, string.Empty, 0L);

        Assert.Equal("+0", seat.transform.GetChild(0).Find("lbTxt").GetComponent<UILabel>().text);
    }
}
