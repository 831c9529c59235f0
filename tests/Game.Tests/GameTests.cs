using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The table: a hand at a desk of room 0, from the host's start (HallFixture) against the server
// stand-in, driven by the buttons the GameUI view wires; then the in-game screens that no hand
// reaches, in the Game scene as the host builds it (with the hall's UIManage and SoundHelper,
// without a server), driven as the game drives them.
public class GameTests : System.IDisposable
{
    /// <summary>
    /// xUnit calls Dispose after every fact, so the room index and other room state set by one fact
    /// never carry into the next.
    /// </summary>
    public void Dispose()
    {
        Room.currRoomInfo = new CurrRoomInfo();
    }

    /// <summary>
    /// The object stays inactive while the component is added and wired, so its fields are filled
    /// before SetActive(true) switches it on and its start-up code reads them.
    /// </summary>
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
        // The settings and tables, as the start-up (MessageLogic.Start) reads them.
        GameConfig.Init();
        Room.currRoomInfo.roomIndex = 0;
        Add<UIManage>("UIManage");
        Add<SoundHelper>("SoundHelper");
        GameScene.Build();
        // Two frames let the freshly built scene run its first updates before a fact touches it.
        Engine.RunFrames(2);
    }

    static GameObject Find(string path)
    {
        // A wrong path makes Transform.Find return null and .gameObject then throws
        // NullReferenceException, which fails the fact at that point.
        return GameRun.Self.transform.Find("gameUI/" + path).gameObject;
    }

    static string Text(string path)
    {
        return Find(path).GetComponent<UILabel>().text;
    }

    static bool Shown(string path)
    {
        // Uses activeInHierarchy, so an object whose parent is hidden counts as hidden. Where a
        // fact needs only the object's own flag, it reads activeSelf instead.
        return Find(path).activeInHierarchy;
    }

    static void Click(string path)
    {
        Find(path).SendMessage("OnClick");
    }

    // ---- a hand ----

    static UIManage Sit()
    {
        return Sit(HallFixture.Start());
    }

    static UIManage Sit(UIManage hall)
    {
        // Clicks the room button as a player would and returns once GameRun exists and room 0 is
        // the current room. RunUntil reports failure as false, which the Assert turns into a test
        // failure.
        hall.GetFrm<UIFrmRoom>().transform.Find("btnRoom0").gameObject.SendMessage("OnClick");
        Assert.True(Engine.RunUntil(() => GameRun.Self != null && Room.currRoomInfo.roomIndex == 0));
        return hall;
    }

    // The floating score last shown at a seat.
    static string PiaoFen(int seat)
    {
        Transform t = Find("uiUserinfo/userPiaofen" + seat).transform;
        // Each floating score adds a child under the seat's userPiaofen object, so the last child
        // holds the latest one. For example, seat 1 reads uiUserinfo/userPiaofen1, then that
        // child's lbTxt.
        return t.GetChild(t.childCount - 1).Find("lbTxt").GetComponent<UILabel>().text;
    }

    [Fact]
    public void AHandRunsFromSittingDownToTheSettlementAndTheNextReady()
    {
        UIManage hall = Sit();
        Assert.True(Engine.RunUntil(() => Desk.Players[1].Uid > 0));
        GameServer.ServerAccount other = GameServer.TcpServer.FindByUid(Desk.Players[1].Uid);
        // The table has two seats, so the other player's seat is 1 minus the player's own (seat 0
        // gives 1, seat 1 gives 0). Nick, coins and seat must match the server's account.
        Assert.Equal(new object[] { other.Nick, other.Coins[0], (byte)(1 - Desk.Players[0].Siteid) }, new object[] { Desk.Players[1].Nick, Desk.Players[1].m_Coin0, Desk.Players[1].Siteid });

        // Dealt: the seat intro ranks the seats by coins and offers the doubling with its countdown.
        Assert.True(Engine.RunUntil(() => uiDaojishi.Self.currOperType == 5 && Shown("uiDaojishi")));
        Assert.True(MessageLogic.IsInGameing);
        Assert.True(Shown("uiGameBegin/jiabeiFrm"));
        Assert.Equal(other.Nick, Text("uiGameBegin/userArr1/lbNick"));
        Assert.Equal(string.Format(ConstString.Constring.strCaifuIndex, 1), Text("uiGameBegin/pMoneyIndex0"));
        Assert.Equal(string.Format(ConstString.Constring.strCaifuIndex1, 2), Text("uiGameBegin/pMoneyIndex1"));
        // The balance is read before declining, so the settlement's difference is measured against
        // the coins held at dealing.
        long before = HallFixture.Account().Coins[0];
        Click("uiGameBegin/jiabeiFrm/btnBujiabei");
        // Declining hides the doubling frame and the countdown in the same call, without a frame
        // run in between.
        Assert.False(Shown("uiGameBegin/jiabeiFrm") || Shown("uiDaojishi"));

        // Each seat's multiplier and missing suit, then the player's turn with its countdown.
        Assert.True(Engine.RunUntil(() => Shown("uiUserinfo/dingQueArr0") && Shown("uiUserinfo/dingQueArr1")));
        Assert.Equal(other.Nick, Text("uiUserinfo/userArr1/lbNick"));
        Assert.False(Shown("uiUserinfo/jiabeiArr0"));
        Assert.Equal("2" + GameString.cnString.Sf_bei, Text("uiUserinfo/jiabeiArr1"));
        Assert.True(Engine.RunUntil(() => uiDaojishi.Self.currOperType == 2 && Shown("uiDaojishi")));

        // The settlement: the stand-in's hand with its concealed kong, and the coins moved.
        Assert.True(Engine.RunUntil(() => Shown("uiSuanfen/fenFrm/btnClose"), 30));
        long after = HallFixture.Account().Coins[0];
        Assert.True(after < before);
        Assert.Equal(after, Desk.Players[0].m_Coin0);
        // The seat's score is the balance change. For example, 5000 before and 4800 after gives
        // "-200".
        Assert.Equal((after - before).ToString(), Text("uiSuanfen/fenFrm/itemArr0/txtDefen"));
        Assert.Equal(other.Coins[0].ToString(), Text("uiUserinfo/userArr1/lbCoin"));
        Assert.Equal("100", Text("uiSuanfen/fenFrm/txtDijin"));
        Assert.Contains("暗杠", Text("uiSuanfen/fenFrm/itemArr0/txtItems"));
        Assert.True(Shown("uiSuanfen/fenFrm/transChipg/0/back"));
        // The sprite name is "pai" followed by a digit 1–3 and a digit 1–9, for example pai25.
        Assert.Matches("^pai[1-3][1-9]$", Find("uiSuanfen/fenFrm/transHands/0/face").GetComponent<UISprite>().spriteName);
        Assert.True(MessageLogic.IsInGameing);

        // Closed, the table waits ready for the next hand, which the stand-in is told; leaving
        // shows the new balance in the lobby.
        Click("uiSuanfen/fenFrm/btnClose");
        // Closing the settlement ends the game state and marks the server account ready for the
        // next hand.
        Assert.True(Engine.RunUntil(() => !MessageLogic.IsInGameing && HallFixture.Account().Ready));
        Assert.True(Find("uiGameBegin").activeSelf);
        Assert.False(Find("uiSuanfen/fenFrm").activeSelf);
        Click("uiBtnFunction/transOther/btnBack");
        Assert.True(Engine.RunUntil(() => HallFixture.Account().Desk == null && hall.GetFrmState<UIFrmSystem>() == 1));
        Assert.Equal(after.ToString(), hall.GetFrm<UIFrmSystem>().transform.Find("btnHead/lbCoin").GetComponent<UILabel>().text);
    }

    [Fact]
    public void TheSettlementMovesTheKongsStakeTimesBothMultipliersBetweenTheAccounts()
    {
        Sit();
        int[] bei = null;
        int gang = 0;
        List<string[]> floats = new List<string[]>();
        SuanfenRet ret = null;
        MessageLogic.event_DecodeMsg_3_4 += b => bei = b;
        MessageLogic.event_DecodeMsg_3_13 += (seat, oper, gangbei) =>
        {
            // The kong's seat, the floating scores at seats 0 and 1, the stake.
            gang += gangbei & 0x0F;
            // The low four bits of gangbei give the kong's multiplier, times the room's base
            // stake. For example, gangbei 0x12 gives 2 × 100 = 200, which is expected as "-200" at
            // seat 0 and "+200" at seat 1.
            floats.Add(new[] { seat.ToString(), PiaoFen(0), PiaoFen(1), ((gangbei & 0x0F) * Room.RoomList[0].DiJin).ToString() });
        };
        MessageLogic.event_DecodeMsg_3_14 += r => ret = r;
        Assert.True(Engine.RunUntil(() => Shown("uiGameBegin/jiabeiFrm")));
        GameServer.ServerAccount other = GameServer.TcpServer.FindByUid(Desk.Players[1].Uid);
        long mine = HallFixture.Account().Coins[0];
        long theirs = other.Coins[0];
        // Unlike the first fact, the player doubles here, so both entries of bei become 2.
        Click("uiGameBegin/jiabeiFrm/btnJiabei");
        Assert.True(Engine.RunUntil(() => ret != null, 30));

        // The player doubled, and so did the stand-in with four of a kind, which it konged; only
        // the stand-in's player kongs.
        Assert.Equal(new[] { 2, 2 }, bei);
        // gang sums the multipliers of all kongs in the hand, so two kongs of 1 also give 2.
        Assert.True(gang >= 2);
        foreach (string[] f in floats)
        {
            Assert.Equal(new[] { "1", "-" + f[3], "+" + f[3] }, new[] { f[0], f[1], f[2] });
        }
        // The stake multiplies everything together. For example, a base of 100, multipliers 2 and
        // 2, and a kong sum of 2 give 800, and defenlong must be {-800, 800}.
        long stake = Room.RoomList[0].DiJin * bei[0] * bei[1] * gang;
        Assert.Equal(new[] { -stake, stake }, ret.defenlong);
        // The server's accounts and the client's desk players must both show the same amount
        // moved.
        Assert.Equal(new[] { mine - stake, theirs + stake }, new[] { HallFixture.Account().Coins[0], other.Coins[0] });
        Assert.Equal(new[] { mine - stake, theirs + stake }, new[] { Desk.Players[0].m_Coin0, Desk.Players[1].m_Coin0 });
    }

    [Fact]
    public void TwoMissedTurnsTurnOnAutoPlayWhoseButtonTurnsItOff()
    {
        Sit();
        int turns = 0;
        // Counts each turn the server announces to the player; the fact expects auto-play to
        // appear after exactly two of them.
        MessageLogic.event_DecodeMsg_3_12 += (oper, seconds) => turns++;
        Assert.True(Engine.RunUntil(() => Shown("uiMainOper/objTuoguan"), 30));
        Assert.Equal(2, turns);

        Click("uiMainOper/objTuoguan/btnTuoguan");
        Assert.False(Shown("uiMainOper/objTuoguan"));
        // The next countdown pops its last seconds again (the last one popped was 1), as it does
        // not in auto-play.
        Assert.True(Engine.RunUntil(() => turns == 3 && Text("uiDaojishi/root/txtNum") != "1", 20));
    }

    [Fact]
    public void CoinsBelowTheRoomsMinimumAfterAHandLeadToThePaymentPromptWhoseCloseClaimsRelief()
    {
        UIManage hall = HallFixture.Start();
        // Coins spent elsewhere: the player holds just the room's minimum.
        lock (GameServer.TcpServer.Lock)
        {
            HallFixture.Account().Coins[0] = Room.RoomList[0].MinCoin;
            HallFixture.Account().FirstGameDone = true;
        }
        Sit(hall);
        Assert.True(Engine.RunUntil(() => Shown("uiSuanfen/fenFrm/btnClose"), 30));
        long left = Desk.Players[0].m_Coin0;
        // The hand is lost, so the coins left fall under the room's minimum, which is what makes
        // closing the settlement open the payment prompt.
        Assert.True(left < Room.RoomList[0].MinCoin);

        Click("uiSuanfen/fenFrm/btnClose");
        UIFrmPayOne pay = hall.GetFrm<UIFrmPayOne>();
        Assert.True(pay.Visible);
        pay.transform.Find("btnClose").gameObject.SendMessage("OnClick");
        UIFrmGirlTips tip = hall.GetFrm<UIFrmGirlTips>();
        Assert.True(Engine.RunUntil(() => tip.Visible));
        Assert.Equal(string.Format(ConstString.Constring.strGetDiBao, 2000), tip.transform.Find("lbMsg").GetComponent<UILabel>().text);
        // Closing the prompt claims a relief of 2000. For example, 900 left becomes 2900, and the
        // player is sent back to the lobby (CurrScene 0) showing that balance.
        Assert.Equal(left + 2000, Desk.Players[0].m_Coin0);
        Assert.True(Engine.RunUntil(() => HallFixture.Account().Desk == null && hall.CurrScene == 0));
        Assert.Equal((left + 2000).ToString(), hall.GetFrm<UIFrmSystem>().transform.Find("btnHead/lbCoin").GetComponent<UILabel>().text);
    }

    [Fact]
    public void EachHandAdvancesTheTreasureBoxWhichOpensWhenFull()
    {
        HallFixture.Start();
        for (int i = 0; i < 2; i++)
        {
            // Two progress steps are given on the server before sitting, so the box reads Done ==
            // 2 once its data arrives. The hand played next brings it to 3.
            GameServer.WebApi.AddBoxProgress(Desk.Players[0].Uid, 0);
        }
        UIManage hall = UIManage.Self;
        hall.GetFrm<UIFrmRoom>().transform.Find("btnRoom0").gameObject.SendMessage("OnClick");
        BaoXiangManager box = BaoXiangManager.Self;
        Assert.True(Engine.RunUntil(() => box.UserJd != null && box.Done == 2));

        // A prize's detail, closed by its button.
        box.Icon.gameObject.SendMessage("OnClick");
        // Opens a prize's detail from the box panel, then checks that its close button hides only
        // the detail, before the whole panel is closed.
        box.Frm.GetComponentInChildren<UIBaoXiangItem>().gameObject.SendMessage("OnClick");
        GameObject detail = box.Frm.transform.Find("detailContent").gameObject;
        Assert.True(detail.activeSelf);
        detail.transform.Find("btnCloseDetail").gameObject.SendMessage("OnClick");
        Assert.False(detail.activeSelf);
        box.Frm.transform.Find("mainContent/btnClose").gameObject.SendMessage("OnClick");

        Assert.True(Engine.RunUntil(() => box.Done == 3, 30));
        box.Icon.gameObject.SendMessage("OnClick");
        box.Frm.GetComponentInChildren<UIBaoXiangItem>().gameObject.SendMessage("OnClick");
        UISprite opened = box.Frm.transform.Find("rewardContent/reward/box").GetComponent<UISprite>();
        // After the hand, clicking the prize shows the box's sprite switching to baoxiang_1_2
        // within the frames RunUntil allows.
        Assert.True(Engine.RunUntil(() => opened.spriteName == "baoxiang_1_2"));
    }

    [Fact]
    public void RecordButtonOpensTheScorePanelAndCloseHidesIt()
    {
        StartGame();
        // Called directly, as the record button would call it, with no hand played and no server.
        uiBtnFunction.Self.sm_zhanji_click();
        GameObject frm = Find("uiSuanfen/fenFrm");
        Assert.True(frm.activeSelf);
        Assert.True(Find("uiSuanfen/fenFrm/btnClose").activeSelf);

        frm.GetComponent<uiFenFrm>().sm_close_click();
        // Sixty frames of 0.02 s give the panel 1.2 s to finish hiding.
        Engine.RunFrames(60);
        Assert.False(frm.activeSelf);
    }

    [Fact]
    public void ItemEffectFliesToTheOtherSeatAndShowsItsScore()
    {
        StartGame();
        // The effect goes from seat 0 to seat 1 with a score of 10. The score label is set at once
        // to "+10" but stays hidden until the effect arrives.
        uiEffObj.Self.ShowEff(0, 1, 5, 10);
        GameObject score = Find("uiEffObj/userArr1/piaofen");
        Assert.Equal("+10", score.GetComponent<UILabel>().text);
        Assert.False(score.activeSelf);
        Engine.RunFrames(35);
        Assert.True(score.activeSelf);
        // After 35 frames (0.7 s), the effect under seat 0 has reached seat 1's transRec position.
        Assert.Equal(Find("uiEffObj/userArr1/transRec").transform.position, Find("uiEffObj/userArr0/eff").transform.position);
    }

    [Fact]
    public void AddedTimeExtendsTheRunningCountdown()
    {
        StartGame();
        // A 3 s countdown. Fifty frames use 1.0 s of it, then 2 s are added, for 5 s in all.
        uiDaojishi.Self.ShowOper(2, 3f);
        Engine.RunFrames(50);
        uiDaojishi.Self.ShowOperAddTime(2f);
        Engine.RunFrames(150);
        // At 200 frames (4.0 s) the countdown is still shown; 55 more (5.1 s) pass its end and
        // hide it.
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
        // The private callback is called through reflection as a late head download would call it,
        // after the profile is hidden. An exception thrown inside it reaches Record.Exception
        // wrapped in TargetInvocationException, so any throw makes the result non-null.
        Assert.Null(Record.Exception(() => typeof(uiUserfrm).GetMethod("cb_loadHead", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .Invoke(frm, new object[] { 0, new Texture2D(2, 2), Desk.Players[1].m_Uid })));
    }
}
