using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// UIManage and the screens, started as the host starts them (HallFixture) and driven as a user
// would: the public click handlers the prefab views wire, or UIManage's methods where no button exists.
public class HallTests
{
    static string Label(Component frm, string path)
    {
        return frm.transform.Find(path).GetComponent<UILabel>().text;
    }

    static UIManage EnterRoom(UIManage hall)
    {
        hall.GetFrm<UIFrmRoom>().sm_room0_click();
        Assert.True(Engine.RunUntil(() => GameRun.Self != null && Room.currRoomInfo.roomIndex == 0 && hall.GetFrmState<uiGameMain>() == 1));
        return hall;
    }

    static void Leave()
    {
        Object.FindObjectsOfType<uiBtnFunction>()[0].sm_btnBack_click();
        Assert.True(Engine.RunUntil(() => HallFixture.Account().Desk == null && Room.currRoomInfo.roomIndex == -1));
    }

    static UIFrmGirlTips Tip(UIManage hall)
    {
        UIFrmGirlTips tip = hall.GetFrm<UIFrmGirlTips>();
        Assert.True(Engine.RunUntil(() => tip.Visible));
        return tip;
    }

    // Another client's packets to the game server, as MessageLogic writes them.
    static void Send(Socket s, ushort cmd, ushort scmd, System.Action<CDSMessageData> body)
    {
        CDSMessageData msg = MessageLogic.NewMsg(cmd, scmd);
        body(msg);
        s.Send(MessageLogic.Pack(msg));
    }

    static Socket LoginElsewhere(string userid, bool kick)
    {
        TestServer.EnsureStarted();
        Socket s = new Socket(SocketType.Stream, ProtocolType.Tcp);
        s.Connect((string)GameServer.Server.Settings["ServerHost"], (int)GameServer.Server.Settings["ServerPort"]);
        Send(s, MessageLogic.CMD_LOGIN, MessageLogic.SCMD_HALL_LOGIN, m =>
        {
            m.WriteDate(HallConfig.Hall_Login_Ver);
            MessageLogic.WriteString(m, userid);
            MessageLogic.WriteString(m, MessageData.PwdMd5(GameConfig.TestPwd));
            MessageLogic.WriteString(m, "");
            m.WriteDate(0);
            m.WriteDate(1);
            m.WriteDate(kick ? (byte)1 : (byte)0);
        });
        Assert.True(Engine.RunUntil(() => GameServer.TcpServer.Accounts.ContainsKey(userid) && GameServer.TcpServer.Accounts[userid].Session != null));
        return s;
    }

    static void SitElsewhere(Socket s, string userid)
    {
        Send(s, 2, 11, m =>
        {
            m.WriteDate((byte)BeginOper.Begin);
            m.WriteDate(0);
            m.WriteDate(Room.RoomList[0].RoomId);
            m.WriteDate((byte)0);
            m.WriteDate((byte)0);
            m.WriteDate(0);
            m.WriteDate((byte)0);
            m.WriteDate(0);
        });
        Assert.True(Engine.RunUntil(() => GameServer.TcpServer.Accounts[userid].Desk != null));
    }

    // ---- the lobby, tasks, prizes, profile, shop ----

    [Fact]
    public void LoginShowsTheLobby()
    {
        UIManage hall = HallFixture.Start();
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { hall.GetFrmState<UIFrmBG>(), hall.GetFrmState<UIFrmSystem>(), hall.GetFrmState<UIFrmLaba>(), hall.GetFrmState<UIFrmRoom>() });
    }

    [Fact]
    public void AShopVisitsPrizeIsTakenFromTheTaskList()
    {
        UIManage hall = HallFixture.Start();
        hall.GetFrm<UIFrmSystem>().sm_task_click();
        UITaskItem shopTask = hall.GetFrm<UIFrmTask>().GetComponentsInChildren<UITaskItem>().First(i => i.GetTask().TaskID == (int)TaskType.GoToStore);
        shopTask.btnDoTaskOnClick();
        Assert.Equal(1, hall.GetFrmState<UIFrmShop>());
        Assert.True(Engine.RunUntil(() => Desk.Players[0].Task.GetTaskState((int)TaskType.GoToStore) == 1));

        hall.GetFrm<UIFrmSystem>().sm_task_click();
        shopTask.btnPrizeOnClick();
        Assert.True(Engine.RunUntil(() => hall.GetFrmState<UIFrmGetCoin>() == 1));
        Assert.Equal("500", Label(hall.GetFrm<UIFrmGetCoin>(), "lbCoin"));
        Assert.Equal(2, Desk.Players[0].Task.GetTaskState((int)TaskType.GoToStore));
    }

    [Fact]
    public void ATaskStateAlreadyReachedIsNotSentAgain()
    {
        UIManage hall = HallFixture.Start();
        hall.DoTask2Server((int)TaskType.GoToStore, 1);
        Assert.True(Engine.RunUntil(() => Desk.Players[0].Task.GetTaskState((int)TaskType.GoToStore) == 1));
        // Sent again, the stand-in would refuse it with an error tip.
        hall.DoTask2Server((int)TaskType.GoToStore, 1);
        Assert.False(Engine.RunUntil(() => hall.GetFrmState<UIFrmGirlTips>() == 1, 0.5f));
    }

    [Fact]
    public void TheLoginPrizeIsAskedForAtLoginOnceADay()
    {
        HallFixture.Start();
        Engine.RunUntil(() => false, 0.5f);
        Player p = Desk.Players[0];
        string again = null;
        GameWWW.GetPrize(p.Uid, p.pwdMd5, p.sp, (int)PrizeType.pLogin, p.LoginDay, null, (r, desc, type, day) => again = desc);
        Assert.True(Engine.RunUntil(() => again != null));
        Assert.Equal("今日奖励已领取", again);
    }

    [Fact]
    public void ANickEditedFromTheProfileIsShownThere()
    {
        UIManage hall = HallFixture.Start();
        hall.GetFrm<UIFrmSystem>().sm_head_click();
        UIFrmPlayerinfo info = hall.GetFrm<UIFrmPlayerinfo>();
        info.sm_nick_click();
        UIFrmEditNick edit = hall.GetFrm<UIFrmEditNick>();
        edit.GetComponentInChildren<UIInput>().value = "新昵称";
        edit.sm_ok_click();
        Assert.True(Engine.RunUntil(() => Label(info, "lbNick") == "新昵称" && info.Visible));
        Assert.True(Engine.RunUntil(() => Desk.Players[0].Task.GetTaskState((int)TaskType.WriteNick) == 1));
    }

    [Fact]
    public void ARefusedEditShowsTheServersReason()
    {
        UIManage hall = HallFixture.Start();
        hall.ChangeUserInfo(4, " ");
        Assert.Equal("修改内容不能为空", Label(Tip(hall), "lbMsg"));
    }

    [Fact]
    public void AShopItemsBuyClickOpensTheBuyScreen()
    {
        UIManage hall = HallFixture.Start();
        hall.GetFrm<UIFrmSystem>().sm_shop_click();
        hall.GetFrm<UIFrmShop>().GetComponentInChildren<UIShopItem>().BtnBuy_OnClick();
        UIFrmShopBuyItem buy = hall.GetFrm<UIFrmShopBuyItem>();
        Assert.True(buy.Visible);
        Assert.Equal(GameConfig.ShopList[0].ItemName, Label(buy, "lbName"));
    }

    // ---- rooms ----

    [Fact]
    public void ARoomIsEnteredInTheGameSceneAndLeftBackToTheLobby()
    {
        UIManage hall = EnterRoom(HallFixture.Start());
        Assert.Equal(1, hall.CurrScene);
        Assert.Equal(new[] { 0, 0 }, new[] { hall.GetFrmState<UIFrmRoom>(), hall.GetFrmState<UIFrmBG>() });
        Assert.NotNull(HallFixture.Account().Desk);

        Leave();
        Assert.Equal(0, hall.CurrScene);
        Assert.Equal(new[] { 1, 1, 0 }, new[] { hall.GetFrmState<UIFrmRoom>(), hall.GetFrmState<UIFrmBG>(), hall.GetFrmState<uiGameMain>() });
    }

    [Fact]
    public void ARoomEnteredAgainReusesTheLoadedGameScene()
    {
        UIManage hall = EnterRoom(HallFixture.Start());
        GameRun run = GameRun.Self;
        Leave();
        hall.GetFrm<UIFrmRoom>().sm_room1_click();
        Assert.True(Engine.RunUntil(() => Room.currRoomInfo.roomIndex == 1));
        Assert.Same(run, GameRun.Self);
        Assert.Equal(new[] { 1, 0 }, new[] { hall.GetFrmState<uiGameMain>(), hall.GetFrmState<UIFrmRoom>() });
    }

    [Fact]
    public void ACharteredRoomIsCreatedWithItsPassword()
    {
        UIManage hall = HallFixture.Start();
        hall.GetFrm<UIFrmRoom>().sm_baofang_click();
        UIFrmCharteredRoom chartered = hall.GetFrm<UIFrmCharteredRoom>();
        chartered.btnAdd1OnClick();
        chartered.btnCreate1OnClick();
        Assert.True(Engine.RunUntil(() => Desk.DeskPwd > 0 && !chartered.Visible));
        Assert.Equal(HallFixture.Account().Desk.Pwd, Desk.DeskPwd);
        Assert.Equal(2, HallFixture.Account().Desk.DijingBeiLv);
        Assert.Equal(1, hall.CurrScene);
    }

    [Fact]
    public void AnUnknownCharteredRoomNumberIsToldThenTheLobbyComesBack()
    {
        UIManage hall = HallFixture.Start();
        hall.GetFrm<UIFrmRoom>().sm_baofang_click();
        hall.GetFrm<UIFrmCharteredRoom>().btnFindOnClick();
        UIFrmInputNum input = hall.GetFrm<UIFrmInputNum>();
        input.GetComponentInChildren<UIInput>().value = "99";
        input.sm_ok_click();
        UIFrmGirlTips tip = Tip(hall);
        Assert.Equal("包房不存在或已满", Label(tip, "lbMsg"));
        tip.sm_ok_click();
        Assert.Equal(0, hall.CurrScene);
        Assert.Equal(1, hall.GetFrmState<UIFrmRoom>());
    }

    [Fact]
    public void TheFirstHandsPrizeIsShownOnceDealingHasFinished()
    {
        UIManage hall = EnterRoom(HallFixture.Start());
        Socket other = LoginElsewhere("hallmate", false);
        SitElsewhere(other, "hallmate");
        Assert.True(Engine.RunUntil(() => hall.GetFrmState<UIPrizeItem>() == 1));
        Assert.Equal("初出茅庐", Label(hall.GetFrm<UIPrizeItem>(), "lbTitle"));
        other.Close();
    }

    // A second client at the hall's desk, before the stand-in fills the seat.
    static Socket SitBeside(string userid)
    {
        Socket other = LoginElsewhere(userid, false);
        SitElsewhere(other, userid);
        Assert.True(Engine.RunUntil(() => Desk.Players[1].Uid == GameServer.TcpServer.Accounts[userid].Uid));
        return other;
    }

    [Fact]
    public void AChatPhraseComesBackAsABubbleAtItsSeat()
    {
        EnterRoom(HallFixture.Start());
        Socket other = SitBeside("hallchat");
        UIFrmGameChat.Self.transform.Find("btnChat").SendMessage("OnClick");
        GameObject phrase = Object.FindObjectsOfType<UILabel>().First(l => l.gameObject.name.StartsWith("UILabelDuanYu") && l.gameObject.activeInHierarchy).gameObject;
        string text = phrase.GetComponent<UILabel>().text;
        phrase.SendMessage("OnClick");
        uichatboxItem bubble = UIFrmGameChat.Self.transform.Find("chatBoxArr0").GetComponent<uichatboxItem>();
        Assert.True(Engine.RunUntil(() => bubble.gameObject.activeSelf));
        Assert.Equal(text, bubble.transform.Find("txt").GetComponent<UILabel>().text);

        // The same phrase said at the other seat shows at that seat.
        Send(other, 3, 10, m =>
        {
            m.WriteDate((byte)3);
            m.WriteDate((byte)3);
            m.WriteDate((byte)0);
            m.WriteDate(0);
            MessageLogic.WriteString(m, "[5aaec9]hallchat:[-]" + text);
        });
        uichatboxItem theirs = UIFrmGameChat.Self.transform.Find("chatBoxArr1").GetComponent<uichatboxItem>();
        Assert.True(Engine.RunUntil(() => theirs.gameObject.activeSelf));
        Assert.Equal(text, theirs.transform.Find("txt").GetComponent<UILabel>().text);
        other.Close();
    }

    [Fact]
    public void AVoiceClipSaidAtTheDeskIsPlayedWithItsHintAtTheSayersSeat()
    {
        EnterRoom(HallFixture.Start());
        Socket other = SitBeside("hallvoice");
        FormUrlEncodedContent form = new FormUrlEncodedContent(new Dictionary<string, string> { { "uid", Desk.Players[1].Uid.ToString() } });
        Assert.True(new HttpClient().PostAsync(GameConfig.URL_Web + "voice/upload", form).Result.IsSuccessStatusCode);
        Assert.True(Engine.RunUntil(() => SoundHelper.Self.GetComponentsInChildren<AudioSource>().Any(a => a.isPlaying && a.clip.name == "record")));
        Assert.True(uiUserinfo.Self.transform.Find("labas1").gameObject.activeSelf);
        Assert.False(uiUserinfo.Self.transform.Find("labas0").gameObject.activeSelf);
        other.Close();
    }

    // ---- Escape and the pending gift ----

    [Fact]
    public void EscapeInTheLobbyAsksToExit()
    {
        UIManage hall = HallFixture.Start();
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal(1, hall.GetFrmState<UIFrmExit>());
    }

    [Fact]
    public void EscapeWithTheMorePanelOpenClosesItInstead()
    {
        UIManage hall = HallFixture.Start();
        hall.GetFrm<UIFrmSystem>().sm_more_click();
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal(0, hall.GetFrm<UIFrmSystem>().ValShowMore);
        Assert.NotEqual(1, hall.GetFrmState<UIFrmExit>());
    }

    [Fact]
    public void EscapeInARoomAsksToRestartAndOkQuits()
    {
        UIManage hall = EnterRoom(HallFixture.Start());
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
        UIFrmGirlTips tip = hall.GetFrm<UIFrmGirlTips>();
        Assert.Equal(ConstString.Constring.strRestart, Label(tip, "lbMsg"));
        tip.sm_ok_click();
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void EscapeWithAPendingGiftOffersItOnceThenAsksToExit()
    {
        UIManage hall = HallFixture.Start();
        hall.LibaoVal = new Json_GetPrize_LoginPrize { arr12 = new Login_InputInfo { id = "5", m = "6", t = "1" } };
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
        UIFrmLibaoDl gift = hall.GetFrm<UIFrmLibaoDl>();
        Assert.True(gift.Visible);
        Assert.Equal("6元", Label(gift, "lbMoney"));

        gift.sm_close_click();
        Assert.Equal(1, hall.GetFrmState<UIFrmExit>());
        Assert.Null(hall.LibaoVal.arr12);
    }

    [Fact]
    public void AGiftBoughtFromTheListKeepsThePendingGiftForEscape()
    {
        UIManage hall = HallFixture.Start();
        hall.LibaoVal = new Json_GetPrize_LoginPrize { arr12 = new Login_InputInfo { id = "5", m = "6", t = "1" }, arr13 = new[] { new Login_InputInfo { id = "9", m = "30", t = "1" } } };
        int got = 0;
        MessageLogic.event_DecodeMsg_3_8 += (type, id, num) => got++;
        CDSMessageData bought = GameServer.TcpSession.NewMsg(3, 8);
        bought.WriteDate(1);
        bought.WriteDate(9);
        bought.WriteDate(1);
        HallFixture.Account().Session.Send(bought);
        Assert.True(Engine.RunUntil(() => got == 1));

        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.True(hall.GetFrm<UIFrmLibaoDl>().Visible);
    }

    // ---- the connection ----

    [Fact]
    public void NoServerShowsTheNoNetworkTipWhoseCloseQuits()
    {
        TcpListener free = new TcpListener(System.Net.IPAddress.Loopback, 0);
        free.Start();
        int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        UIManage hall = HallFixture.Start(null, port);
        UIFrmGirlTips tip = Tip(hall);
        Assert.Equal(ConstString.Constring.strMissNet, Label(tip, "lbMsg"));
        tip.sm_ok_click();
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void ALostConnectionsTipLogsInAgain()
    {
        UIManage hall = HallFixture.Start();
        HallFixture.Account().Session.Close();
        UIFrmGirlTips tip = Tip(hall);
        Assert.Equal(ConstString.Constring.strMissRestart, Label(tip, "lbMsg"));

        tip.sm_ok_click();
        Assert.True(Engine.RunUntil(() => MessageLogic.m_LoginState == 3));
    }

    [Fact]
    public void AConnectionLostInARoomLogsInAgainToTheLobby()
    {
        UIManage hall = EnterRoom(HallFixture.Start());
        HallFixture.Account().Session.Close();
        Tip(hall).sm_ok_click();
        Assert.True(Engine.RunUntil(() => MessageLogic.m_LoginState == 3 && hall.CurrScene == 0));
        Assert.Equal(new[] { 1, 0 }, new[] { hall.GetFrmState<UIFrmRoom>(), hall.GetFrmState<uiGameMain>() });
    }

    [Fact]
    public void ALoginElsewhereKicksTheHallWhoseTipQuits()
    {
        UIManage hall = HallFixture.Start();
        Socket other = LoginElsewhere(MessageLogic.CurAccount.userid, true);
        UIFrmGirlTips tip = Tip(hall);
        Assert.Equal(ConstString.Constring.strLoginTip12, Label(tip, "lbMsg"));
        tip.sm_cancel_click();
        Assert.True(Engine.QuitRequested);
        other.Close();
    }

    [Fact]
    public void AfterAKickALaterLostConnectionOffersToLogInAgain()
    {
        UIManage hall = HallFixture.Start();
        string userid = MessageLogic.CurAccount.userid;
        Socket other = LoginElsewhere(userid, true);
        Tip(hall).sm_ok_click();
        other.Close();
        MessageLogic.Login_server(userid, GameConfig.TestPwd);
        Assert.True(Engine.RunUntil(() => MessageLogic.m_LoginState == 3));

        HallFixture.Account().Session.Close();
        Assert.Equal(ConstString.Constring.strMissRestart, Label(Tip(hall), "lbMsg"));
    }

    [Fact]
    public void ALoginToASeatedAccountInUseTakesItsSeatOverMidHandShowingTheTable()
    {
        Socket other = LoginElsewhere("hallseated", false);
        SitElsewhere(other, "hallseated");
        GameServer.ServerAccount seated = GameServer.TcpServer.Accounts["hallseated"];
        // The other client doubles; the hand goes on to the stand-in's kong.
        Assert.True(Engine.RunUntil(() => seated.Desk.Hand != null));
        Send(other, 3, 1, m =>
        {
            m.WriteDate((byte)PlayerCommState.csJiabei);
            m.WriteDate(2);
            m.WriteDate(0);
        });
        Assert.True(Engine.RunUntil(() => seated.Desk.Hand != null && seated.Desk.Hand.Gang.Sum() > 0));

        UIManage hall = HallFixture.Start("hallseated");
        UIFrmGirlTips tip = Tip(hall);
        Assert.Equal(ConstString.Constring.strLoginTip13, Label(tip, "lbMsg"));
        tip.sm_ok_click();
        Assert.True(Engine.RunUntil(() => hall.GetFrmState<uiGameMain>() == 1 && uiUserinfo.Self != null && uiUserinfo.Self.transform.Find("dingQueArr1").gameObject.activeSelf));
        Assert.Equal(1, hall.CurrScene);
        Assert.True(MessageLogic.IsInGameing);
        Assert.Equal(Desk.Players[1].Nick, Label(uiUserinfo.Self, "userArr1/lbNick"));
        Assert.Equal(seated.Nick, Label(uiUserinfo.Self, "userArr0/lbNick"));
        Assert.Equal("2" + GameString.cnString.Sf_bei, Label(uiUserinfo.Self, "jiabeiArr0"));
        Assert.True(uiUserinfo.Self.transform.Find("dingQueArr0").gameObject.activeSelf);
        // The box's progress for the table's room is asked for (getUserJd finds the room).
        Assert.True(Engine.RunUntil(() => BaoXiangManager.Self.UserJd != null));

        // The hand ends with the taken-over seat's countdowns; then leaving frees the seat.
        Assert.True(Engine.RunUntil(() => !MessageLogic.IsInGameing, 30));
        Leave();
        Assert.Null(seated.Desk);
        other.Close();
    }
}
