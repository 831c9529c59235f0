using UnityEngine;
using Xunit;

// The in-game screens, in the Game scene as the host builds it (with the hall's UIManage and
// SoundHelper, without a server), driven as the game drives them.
public class GameTests : System.IDisposable
{
    public void Dispose()
    {
        Room.currRoomInfo = new CurrRoomInfo();
    }

    static T Add<T>(string name) where T : Component
    {
        GameObject g = new GameObject(name);
        g.SetActive(false);
        T c = g.AddComponent<T>();
        Engine.Wire(c);
        g.SetActive(true);
        return c;
    }

    static void StartGame()
    {
        Engine.Reset();
        Room.currRoomInfo.roomIndex = 0;
        Add<UIManage>("UIManage");
        Add<SoundHelper>("SoundHelper");
        GameScene.Build();
        Engine.RunFrames(2);
    }

    static GameObject Find(string path)
    {
        return GameRun.Self.transform.Find("gameUI/" + path).gameObject;
    }

    static string Text(string path)
    {
        return Find(path).GetComponent<UILabel>().text;
    }

    [Fact]
    public void CountdownEndsTheTurnAndTwoMissesTurnOnAutoPlay()
    {
        StartGame();
        GameRun.Self.currDeskData.CurrPaiVal = 5;
        uiDaojishi.Self.ShowOper(2, 3f);
        Engine.RunFrames(10);
        Assert.Equal("3", Text("uiDaojishi/root/txtNum"));
        Engine.RunFrames(145);
        Assert.False(Find("uiDaojishi").activeSelf);
        Assert.Equal(0, GameRun.Self.currDeskData.CurrPaiVal);
        Assert.False(Find("uiMainOper/objTuoguan").activeSelf);

        uiDaojishi.Self.ShowOper(1, 3f);
        Engine.RunFrames(155);
        Assert.True(Find("uiMainOper/objTuoguan").activeSelf);
    }

    [Fact]
    public void RecordButtonOpensTheScorePanelAndCloseHidesIt()
    {
        StartGame();
        uiBtnFunction.Self.sm_zhanji_click();
        GameObject frm = Find("uiSuanfen/fenFrm");
        Assert.True(frm.activeSelf);
        Assert.True(Find("uiSuanfen/fenFrm/btnClose").activeSelf);

        frm.GetComponent<uiFenFrm>().sm_close_click();
        Engine.RunFrames(60);
        Assert.False(frm.activeSelf);
    }

    [Fact]
    public void ScorePanelShowsTheResultThenClosesAndWaitsForTheNextHand()
    {
        StartGame();
        Desk.Players[0].m_Coin0 = 5000;
        MessageLogic.IsInGameing = true;
        SuanfenRet ret = new SuanfenRet();
        ret.hands = new byte[14];
        ret.hands[0] = 11;
        ret.cpg = new byte[8];
        ret.cpg[0] = 100;
        ret.buhua = new byte[4];
        ret.itemArr.Add(new SuanfenRet.FanItem("清一色", 4));
        ret.ani0 = new string[] { "", "暴牌", "2" };
        ret.ani1 = new string[] { "", "暴牌", "3" };
        ret.isdafei[1] = true;
        ret.defenlong[0] = 800;
        GameObject frm = Find("uiSuanfen/fenFrm");
        frm.GetComponent<uiFenFrm>().Show(ret);
        Engine.RunFrames(60);
        Assert.Equal("100", Text("uiSuanfen/fenFrm/txtDijin"));
        Assert.Equal("pai11", Find("uiSuanfen/fenFrm/transHands/0/face").GetComponent<UISprite>().spriteName);
        Assert.True(Find("uiSuanfen/fenFrm/transChipg/0/back").activeSelf);
        Assert.Contains("清一色", Text("uiSuanfen/fenFrm/itemArr0/txtItems"));
        Assert.Equal("+800", Text("uiSuanfen/fenFrm/itemArr0/txtDefen"));
        Assert.True(Find("uiSuanfen/fenFrm/itemArr0/objDafei").activeSelf);

        Engine.RunFrames(400);
        Assert.False(MessageLogic.IsInGameing);
        Assert.True(Find("uiGameBegin").activeSelf);
        Assert.False(frm.activeSelf);
    }

    [Fact]
    public void SeatIntroRanksTheSeatsAndOffersDoubling()
    {
        StartGame();
        Desk.Players[0].m_Coin0 = 100;
        Desk.Players[1].m_Coin0 = 900;
        uiGameBegin.Self.ShowReady();
        uiGameBegin.Self.Show();
        Engine.RunFrames(80);
        Assert.True(Find("uiGameBegin/jiabeiFrm").activeSelf);
        Assert.Contains("1", Text("uiGameBegin/pMoneyIndex1"));
        Assert.Contains("2", Text("uiGameBegin/pMoneyIndex0"));
        Assert.True(Find("uiDaojishi").activeSelf);

        Engine.RunFrames(260);
        Assert.False(Find("uiGameBegin/jiabeiFrm").activeSelf);
        Assert.False(Find("uiDaojishi").activeSelf);
    }

    [Fact]
    public void ConcealedKongFloatsTheStakeFromTheOtherSeat()
    {
        StartGame();
        uiUserinfo.Self.ShowGangfen(0, PaiOper.OPER_AGANG, 0x02);
        Transform to0 = Find("uiUserinfo/userPiaofen0").transform;
        Transform to1 = Find("uiUserinfo/userPiaofen1").transform;
        Assert.Equal("+200", to0.GetChild(0).Find("lbTxt").GetComponent<UILabel>().text);
        Assert.Equal("-200", to1.GetChild(0).Find("lbTxt").GetComponent<UILabel>().text);
        Engine.RunFrames(120);
        Assert.Equal(0, to0.childCount + to1.childCount);
    }

    [Fact]
    public void HornBannerScrollsQueuedMessagesInTurn()
    {
        StartGame();
        uiGameLaba.Self.AddMessage("甲");
        uiGameLaba.Self.AddMessage("乙");
        Assert.Equal("甲", Text("uiGameLaba/txtmsg"));
        Assert.True(Engine.RunUntil(() => Text("uiGameLaba/txtmsg") == "乙", 30));
        Assert.True(Engine.RunUntil(() => Text("uiGameLaba/txtmsg") == "", 30));
        Assert.False(Find("uiGameLaba/backimg").GetComponent<UISprite>().enabled);
    }

    [Fact]
    public void ItemEffectFliesToTheOtherSeatAndShowsItsScore()
    {
        StartGame();
        uiEffObj.Self.ShowEff(0, 1, 5, 10);
        GameObject score = Find("uiEffObj/userArr1/piaofen");
        Assert.Equal("+10", score.GetComponent<UILabel>().text);
        Assert.False(score.activeSelf);
        Engine.RunFrames(35);
        Assert.True(score.activeSelf);
        Assert.Equal(Find("uiEffObj/userArr1/transRec").transform.position, Find("uiEffObj/userArr0/eff").transform.position);
    }

    [Fact]
    public void AddedTimeExtendsTheRunningCountdown()
    {
        StartGame();
        uiDaojishi.Self.ShowOper(2, 3f);
        Engine.RunFrames(50);
        uiDaojishi.Self.ShowOperAddTime(2f);
        Engine.RunFrames(150);
        Assert.True(Find("uiDaojishi").activeSelf);
        Engine.RunFrames(55);
        Assert.False(Find("uiDaojishi").activeSelf);
    }

    [Fact]
    public void AHeadArrivingAfterTheProfileClosedIsIgnored()
    {
        StartGame();
        uiUserinfo.Self.ShowUserFrm(1);
        uiUserfrm frm = Find("uiUserinfo/userFrm").GetComponent<uiUserfrm>();
        frm.Hide();
        typeof(uiUserfrm).GetMethod("cb_loadHead", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .Invoke(frm, new object[] { 0, new Texture2D(2, 2), Desk.Players[1].m_Uid });
        Assert.False(Find("uiUserinfo/userFrm").activeSelf);
    }
}
