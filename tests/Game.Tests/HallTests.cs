using System.Linq;
using System.Net.Http;
using System.Collections.Generic;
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

    static UIManage EnterRoom()
    {
        UIManage hall = HallFixture.Start();
        hall.GetFrm<UIFrmRoom>().sm_room0_click();
        Assert.True(Engine.RunUntil(() => GameRun.Self != null && Room.currRoomInfo.roomIndex == 0 && hall.GetFrmState<uiGameMain>() == 1));
        return hall;
    }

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
    public void AShopItemsBuyClickOpensTheBuyScreen()
    {
        UIManage hall = HallFixture.Start();
        hall.GetFrm<UIFrmSystem>().sm_shop_click();
        UIShopItem item = hall.GetFrm<UIFrmShop>().GetComponentInChildren<UIShopItem>();
        item.BtnBuy_OnClick();
        UIFrmShopBuyItem buy = hall.GetFrm<UIFrmShopBuyItem>();
        Assert.True(buy.Visible);
        Assert.Equal(GameConfig.ShopList[0].ItemName, Label(buy, "lbName"));
    }

    [Fact]
    public void ARoomIsEnteredInTheGameSceneAndLeftBackToTheLobby()
    {
        UIManage hall = EnterRoom();
        Assert.Equal(1, hall.CurrScene);
        Assert.Equal(new[] { 0, 0 }, new[] { hall.GetFrmState<UIFrmRoom>(), hall.GetFrmState<UIFrmBG>() });
        Assert.NotNull(HallFixture.Account().Desk);

        Object.FindObjectsOfType<uiBtnFunction>()[0].sm_btnBack_click();
        Assert.True(Engine.RunUntil(() => HallFixture.Account().Desk == null && Room.currRoomInfo.roomIndex == -1));
        Assert.Equal(0, hall.CurrScene);
        Assert.Equal(new[] { 1, 1, 0 }, new[] { hall.GetFrmState<UIFrmRoom>(), hall.GetFrmState<UIFrmBG>(), hall.GetFrmState<uiGameMain>() });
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
    public void AChatPhraseComesBackAsABubbleAtItsSeat()
    {
        EnterRoom();
        UIFrmGameChat.Self.ShowChatPanel();
        GameObject phrase = Object.FindObjectsOfType<UILabel>().First(l => l.gameObject.name.StartsWith("UILabelDuanYu") && l.gameObject.activeInHierarchy).gameObject;
        string text = phrase.GetComponent<UILabel>().text;
        phrase.SendMessage("OnClick");
        uichatboxItem bubble = UIFrmGameChat.Self.transform.Find("chatBoxArr0").GetComponent<uichatboxItem>();
        Assert.True(Engine.RunUntil(() => bubble.gameObject.activeSelf));
        Assert.Equal(text, bubble.transform.Find("txt").GetComponent<UILabel>().text);
    }

    [Fact]
    public void AVoiceClipPushedToTheDeskIsPlayed()
    {
        EnterRoom();
        HttpClient http = new HttpClient();
        FormUrlEncodedContent form = new FormUrlEncodedContent(new Dictionary<string, string> { { "uid", Desk.Players[0].Uid.ToString() } });
        Assert.True(http.PostAsync(GameConfig.URL_Web + "voice/upload", form).Result.IsSuccessStatusCode);
        Assert.True(Engine.RunUntil(() => SoundHelper.Self.GetComponentsInChildren<AudioSource>().Any(a => a.isPlaying && a.clip.name == "record")));
        Assert.True(uiUserinfo.Self.transform.Find("labas0").gameObject.activeSelf);
    }

    [Fact]
    public void EscapeInTheLobbyAsksToExit()
    {
        UIManage hall = HallFixture.Start();
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal(1, hall.GetFrmState<UIFrmExit>());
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

    [Fact]
    public void ALostConnectionsTipLogsInAgain()
    {
        UIManage hall = HallFixture.Start();
        HallFixture.Account().Session.Close();
        UIFrmGirlTips tip = hall.GetFrm<UIFrmGirlTips>();
        Assert.True(Engine.RunUntil(() => tip.Visible));
        Assert.Equal(ConstString.Constring.strMissRestart, Label(tip, "lbMsg"));

        tip.sm_ok_click();
        Assert.True(Engine.RunUntil(() => MessageLogic.m_LoginState == 3));
    }

    [Fact]
    public void ALoginElsewhereKicksTheHallWithItsTip()
    {
        UIManage hall = HallFixture.Start();
        string userid = MessageLogic.CurAccount.userid;
        System.Net.Sockets.Socket other = new System.Net.Sockets.Socket(System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
        other.Connect("127.0.0.1", GameConfig.ServerPort);
        CDSMessageData login = MessageLogic.NewMsg(MessageLogic.CMD_LOGIN, MessageLogic.SCMD_HALL_LOGIN);
        login.WriteDate(HallConfig.Hall_Login_Ver);
        MessageLogic.WriteString(login, userid);
        MessageLogic.WriteString(login, Desk.Players[0].pwdMd5);
        MessageLogic.WriteString(login, "");
        login.WriteDate(0);
        login.WriteDate(GameConfig.GameId);
        login.WriteDate((byte)1);
        other.Send(MessageLogic.Pack(login));

        UIFrmGirlTips tip = hall.GetFrm<UIFrmGirlTips>();
        Assert.True(Engine.RunUntil(() => tip.Visible));
        Assert.Equal(ConstString.Constring.strLoginTip12, Label(tip, "lbMsg"));
        other.Close();
    }
}
