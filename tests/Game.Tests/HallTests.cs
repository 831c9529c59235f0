/*
 * Tests start the hall through HallFixture, which clears or keeps the saved account list and
 * settings and runs the engine until the lobby, or a tip, shows. They then press the same handlers
 * a player would and wait with Engine.RunUntil for the result. Client state (Desk.Players, the
 * frames' labels) is checked against the game server's record from HallFixture.Account(). For
 * anything that needs a second player, raw sockets log in and sit down, writing packets the way
 * MessageLogic does. Client and server share static state, so each step that changes the server
 * waits for the change before the next step reads it.
 */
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
    /// <summary>
    /// Finds a child by its transform path under the frame and returns its label text. If the path
    /// is wrong, Find returns null and the test fails with a null reference instead of an assertion
    /// message.
    /// </summary>
    static string Label(Component frm, string path)
    {
        return frm.transform.Find(path).GetComponent<UILabel>().text;
    }

    /// <summary>
    /// Room 0 counts as entered only when three things are true: the game scene's GameRun exists,
    /// the client's room index is 0, and the game frame shows. Returning the same hall lets callers
    /// write EnterRoom(HallFixture.Start()).
    /// </summary>
    static UIManage EnterRoom(UIManage hall)
    {
        hall.GetFrm<UIFrmRoom>().sm_room0_click();
        Assert.True(Engine.RunUntil(() => GameRun.Self != null && Room.currRoomInfo.roomIndex == 0 && hall.GetFrmState<uiGameMain>() == 1));
        return hall;
    }

    /// <summary>
    /// Presses back on the first uiBtnFunction found, so a table view must be loaded. It waits
    /// until the server has taken the account off its desk and the client's room index is back to
    /// -1, so both sides agree the room was left.
    /// </summary>
    static void Leave()
    {
        Object.FindObjectsOfType<uiBtnFunction>()[0].sm_btnBack_click();
        Assert.True(Engine.RunUntil(() => HallFixture.Account().Desk == null && Room.currRoomInfo.roomIndex == -1));
    }

    /// <summary>
    /// Returns the profile frame without running any frames, so callers read it exactly as the head
    /// click left it.
    /// </summary>
    static UIFrmPlayerinfo Profile(UIManage hall)
    {
        hall.GetFrm<UIFrmSystem>().sm_head_click();
        return hall.GetFrm<UIFrmPlayerinfo>();
    }

    // Text typed into an edit form the profile opened, then its OK.
    static void Enter<T>(UIManage hall, string text) where T : UIFrmBase
    {
        // The frame is looked up by type before typing, so the edit form the profile opened is the
        // one filled in.
        T edit = hall.GetFrm<T>();
        // Setting the UIInput's value stands in for typing. The OK handler is then reached by name
        // through SendMessage on the form's GameObject, so T does not need to declare sm_ok_click.
        edit.GetComponentInChildren<UIInput>().value = text;
        edit.gameObject.SendMessage("sm_ok_click");
    }

    /// <summary>
    /// Fails the test if the tip never becomes visible. It returns the frame so callers can read
    /// lbMsg or press its buttons.
    /// </summary>
    static UIFrmGirlTips Tip(UIManage hall)
    {
        UIFrmGirlTips tip = hall.GetFrm<UIFrmGirlTips>();
        Assert.True(Engine.RunUntil(() => tip.Visible));
        return tip;
    }

    // Another client's packets to the game server, as MessageLogic writes them.
    static void Send(Socket s, ushort cmd, ushort scmd, System.Action<CDSMessageData> body)
    {
        // The header comes from the client's own NewMsg, and the body delegate writes fields in
        // the order the server reads them. Pack turns the message into the bytes that go out on
        // the raw socket.
        CDSMessageData msg = MessageLogic.NewMsg(cmd, scmd);
        body(msg);
        s.Send(MessageLogic.Pack(msg));
    }

    /// <summary>
    /// A second client that logs userid in over its own socket, with no hall or UI behind it.
    /// </summary>
    static Socket LoginElsewhere(string userid, bool kick)
    {
        // Makes sure the game server runs even when no hall has been started yet, as in the
        // seated-account test.
        TestServer.EnsureStarted();
        Socket s = new Socket(SocketType.Stream, ProtocolType.Tcp);
        // Host and port come from the server's own settings, not the client's, so this still
        // connects when a test has pointed the client at a port where nothing listens.
        s.Connect((string)GameServer.Server.Settings["ServerHost"], (int)GameServer.Server.Settings["ServerPort"]);
        Send(s, MessageLogic.CMD_LOGIN, MessageLogic.SCMD_HALL_LOGIN, m =>
        {
            m.WriteDate(HallConfig.Hall_Login_Ver);
            MessageLogic.WriteString(m, userid);
            // Every account here uses the shared test password, hashed the same way the client
            // hashes it.
            MessageLogic.WriteString(m, MessageData.PwdMd5(GameConfig.TestPwd));
            MessageLogic.WriteString(m, "");
            m.WriteDate(0);
            m.WriteDate(1);
            // The kick flag is one byte. It is 1 when the account already logged in from the hall
            // should be taken over (the kick tests), and 0 for an account of its own.
            m.WriteDate(kick ? (byte)1 : (byte)0);
        });
        // Waits until the server knows the account and has a session for it. Packets sent after
        // this are answered for that account.
        Assert.True(Engine.RunUntil(() => GameServer.TcpServer.Accounts.ContainsKey(userid) && GameServer.TcpServer.Accounts[userid].Session != null));
        return s;
    }

    /// <summary>
    /// Seats the other client at a desk of the first room from the client's room list, so a hall
    /// must already have loaded that list. pwd stays 0 for an open desk; a chartered room's DeskPwd
    /// joins that room.
    /// </summary>
    static void SitElsewhere(Socket s, string userid, int pwd = 0)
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
            m.WriteDate(pwd);
        });
        // The server has placed the account at a desk. The client's view of that desk is waited on
        // separately by callers.
        Assert.True(Engine.RunUntil(() => GameServer.TcpServer.Accounts[userid].Desk != null));
    }

    // ---- the lobby, tasks, prizes, profile, shop ----

    [Fact]
    public void LoginShowsTheLobby()
    {
        // A state of 1 is what these tests treat as shown: background, system bar, horn bar and
        // room list all show after login.
        UIManage hall = HallFixture.Start();
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { hall.GetFrmState<UIFrmBG>(), hall.GetFrmState<UIFrmSystem>(), hall.GetFrmState<UIFrmLaba>(), hall.GetFrmState<UIFrmRoom>() });
    }

    [Fact]
    public void AShopVisitsPrizeTakenFromTheTaskListReachesTheBalance()
    {
        UIManage hall = HallFixture.Start();
        // The server's balance before the claim. The expected balance after it is this plus the
        // task's 500.
        long coins = HallFixture.Account().Coins[0];
        hall.GetFrm<UIFrmSystem>().sm_task_click();
        // Picks the row by task id. First throws if the list has no shop-visit task.
        UITaskItem shopTask = hall.GetFrm<UIFrmTask>().GetComponentsInChildren<UITaskItem>().First(i => i.GetTask().TaskID == (int)TaskType.GoToStore);
        // The do-task click opens the shop at once, so its state is asserted without waiting. The
        // task reaching state 1 comes from the server, so that is waited on.
        shopTask.btnDoTaskOnClick();
        Assert.Equal(1, hall.GetFrmState<UIFrmShop>());
        Assert.True(Engine.RunUntil(() => Desk.Players[0].Task.GetTaskState((int)TaskType.GoToStore) == 1));

        // The task list is opened again and the row found earlier is reused for the prize click.
        hall.GetFrm<UIFrmSystem>().sm_task_click();
        shopTask.btnPrizeOnClick();
        // For example, a fresh account's 11000 becomes 11500. The prize frame shows 500, the task
        // moves to state 2 (claimed), and the server balance gains the same 500.
        Assert.True(Engine.RunUntil(() => hall.GetFrmState<UIFrmGetCoin>() == 1));
        Assert.Equal("500", Label(hall.GetFrm<UIFrmGetCoin>(), "lbCoin"));
        Assert.Equal(2, Desk.Players[0].Task.GetTaskState((int)TaskType.GoToStore));
        Assert.Equal(coins + 500, HallFixture.Account().Coins[0]);
        // The head label on the system bar updates after the prize answer, so it is waited on. The
        // profile opened next already shows the new sum.
        Assert.True(Engine.RunUntil(() => Label(hall.GetFrm<UIFrmSystem>(), "btnHead/lbCoin") == (coins + 500).ToString()));
        Assert.Equal((coins + 500).ToString(), Label(Profile(hall), "lbCoin"));

        // The next start shows the claimed task done with no prize, and a task not done still to do.
        hall = HallFixture.Restart(MessageLogic.CurAccount.userid);
        // Task rows are built from the states the server sends after login, so this waits for them
        // before opening the list.
        Assert.True(Engine.RunUntil(() => Desk.Players[0].Task.States.Count > 0));
        hall.GetFrm<UIFrmSystem>().sm_task_click();
        UITaskItem[] items = hall.GetFrm<UIFrmTask>().GetComponentsInChildren<UITaskItem>();
        // Each row's 已完成 hint, 去完成 and 领取.
        System.Func<int, bool[]> row = id =>
        {
            Transform t = items.First(i => i.GetTask().TaskID == id).transform;
            return new[] { t.Find("lbTaskFinish").GetComponent<UILabel>().enabled, t.Find("btnDoTask").gameObject.activeSelf, t.Find("btnPrize").gameObject.activeSelf };
        };
        // The shop-visit task, claimed before the restart, shows only its finished hint. The pay
        // task, never done, shows only its do button.
        Assert.Equal(new[] { true, false, false }, row((int)TaskType.GoToStore));
        Assert.Equal(new[] { false, true, false }, row((int)TaskType.GoPay));
    }

    [Fact]
    public void ATasksPrizeIsTakenOnlyOnceItIsDone()
    {
        UIManage hall = HallFixture.Start();
        long coins = HallFixture.Account().Coins[0];
        // Asks for the prize (state 2) of a task that never reached state 1. The tip carries the
        // server's refusal and the balance does not change.
        hall.DoTask2Server((int)TaskType.GoPay, 2);
        Assert.Equal("任务状态无效", Label(Tip(hall), "lbMsg"));
        Assert.Equal(coins, HallFixture.Account().Coins[0]);
    }

    [Fact]
    public void ATaskStateAlreadyReachedIsNotSentAgain()
    {
        UIManage hall = HallFixture.Start();
        // Brings the task to state 1 the normal way and waits until the client has stored it.
        hall.DoTask2Server((int)TaskType.GoToStore, 1);
        Assert.True(Engine.RunUntil(() => Desk.Players[0].Task.GetTaskState((int)TaskType.GoToStore) == 1));
        // Sent again, the stand-in would refuse it with an error tip; the prize taken next is answered after it.
        hall.DoTask2Server((int)TaskType.GoToStore, 1);
        hall.DoTask2Server((int)TaskType.GoToStore, 2);
        // Waiting for the prize frame also gives time for any answer to the repeated state 1 to
        // arrive first, as the comment above notes.
        Assert.True(Engine.RunUntil(() => hall.GetFrmState<UIFrmGetCoin>() == 1));
        // No tip appeared, so the repeated state 1 was not sent.
        Assert.NotEqual(1, hall.GetFrmState<UIFrmGirlTips>());
    }

    [Fact]
    public void TheLoginPrizeIsGivenAtLoginOnceADay()
    {
        HallFixture.Start();
        // A new account's 10000 and the first login day's 1000.
        Assert.Equal(11000, HallFixture.Account().Coins[0]);
        // The client's own coin field catches up with the server's 11000 after the login prize's
        // answer.
        Assert.True(Engine.RunUntil(() => Desk.Players[0].m_Coin0 == 11000));
        Player p = Desk.Players[0];
        string again = null;
        // Claims the login prize again directly with the player's own credentials and login day.
        // The callback keeps only the description.
        GameWWW.GetPrize(p.Uid, p.pwdMd5, p.sp, (int)PrizeType.pLogin, p.LoginDay, null, (r, desc, type, day) => again = desc);
        Assert.True(Engine.RunUntil(() => again != null));
        // The same day's second claim is refused with this text, and the server balance stays at
        // 11000.
        Assert.Equal("今日奖励已领取", again);
        Assert.Equal(11000, HallFixture.Account().Coins[0]);
    }

    [Fact]
    public void TheVipPrizeIsGivenOnlyToAVip()
    {
        UIManage hall = HallFixture.Start();
        // The client takes itself for a VIP1; the account is not one.
        Desk.Players[0].VipLevel = 1000;
        // Opens the VIP prize frame through the system bar's VIP button.
        hall.GetFrm<UIFrmSystem>().sm_vip_click();
        UIFrmVipPrize vip = hall.GetFrm<UIFrmVipPrize>();
        vip.sm_get_click();
        UIFrmGirlTips tip = Tip(hall);
        Assert.Equal("VIP玩家才能领取", Label(tip, "lbMsg"));
        // Dismisses the refusal so the next click on the still open frame is not hidden behind it.
        tip.sm_ok_click();

        long coins = HallFixture.Account().Coins[0];
        // The server account gets the same 1000 points the client was given, so the second click
        // on the same frame succeeds.
        HallFixture.Account().VipPoints = 1000;
        vip.sm_get_click();
        Assert.True(Engine.RunUntil(() => vip.transform.Find("objResult").gameObject.activeSelf));
        // The server balance rises by 2000 for this VIP prize.
        Assert.Equal(coins + 2000, HallFixture.Account().Coins[0]);
    }

    [Fact]
    public void ANickEditedFromTheProfileIsShownThere()
    {
        UIManage hall = HallFixture.Start();
        UIFrmPlayerinfo info = Profile(hall);
        // Opens the nick edit form over the profile. Enter then fills it and presses its OK.
        info.sm_nick_click();
        Enter<UIFrmEditNick>(hall, "新昵称");
        // After the edit the profile shows the new nick and is visible again.
        Assert.True(Engine.RunUntil(() => Label(info, "lbNick") == "新昵称" && info.Visible));
        // Writing a nick also completes the nick task, at state 1.
        Assert.True(Engine.RunUntil(() => Desk.Players[0].Task.GetTaskState((int)TaskType.WriteNick) == 1));
    }

    [Fact]
    public void ASignEditedInTheProfileComesBackInThe3_7Reply()
    {
        UIManage hall = HallFixture.Start();
        UIFrmPlayerinfo info = Profile(hall);
        info.sm_sign_click();
        Enter<UIFrmEditSignTxt>(hall, "一起打麻将");
        // The server stores the signature before the profile is closed and a room entered.
        Assert.True(Engine.RunUntil(() => HallFixture.Account().Autograph == "一起打麻将"));
        info.sm_close_click();

        EnterRoom(hall);
        int replies = 0;
        // Counts only 3_7 replies about the hall's own player. The handler stays attached, and the
        // next HallFixture start clears MessageLogic's static delegate fields.
        MessageLogic.event_DecodeMsg_3_7 += (ret, p) => replies += p == Desk.Players[0] ? 1 : 0;
        // Asks for seat 0's profile at the table. Exactly one reply arrives before the table label
        // is read.
        uiUserinfo.Self.ShowUserFrm(0);
        Assert.True(Engine.RunUntil(() => replies == 1));
        Assert.Equal("一起打麻将", GameRun.Self.transform.Find("gameUI/uiUserinfo/userFrm/txtQianmin").GetComponent<UILabel>().text);
    }

    [Fact]
    public void TheNextLoginShowsTheHeadNickAndSignEditedInTheProfile()
    {
        UIManage hall = HallFixture.Start();
        string userid = MessageLogic.CurAccount.userid;
        UIFrmPlayerinfo info = Profile(hall);
        info.sm_head_click();
        // The third head in the list is saved on the server as "3": index 2, counted from 1.
        hall.GetFrm<UIFrmEditHead>().GetComponentsInChildren<headImgItem>()[2].sm_item_click();
        Assert.True(Engine.RunUntil(() => HallFixture.Account().Head == "3"));
        info.sm_nick_click();
        Enter<UIFrmEditNick>(hall, "老玩家");
        Assert.True(Engine.RunUntil(() => HallFixture.Account().Nick == "老玩家"));
        info.sm_sign_click();
        Enter<UIFrmEditSignTxt>(hall, "天天来");
        Assert.True(Engine.RunUntil(() => HallFixture.Account().Autograph == "天天来"));

        // Start, not Restart: the saved account list and settings are deleted first, so the nick,
        // sign and head shown come only from what the server kept for userid.
        info = Profile(HallFixture.Start(userid));
        Assert.Equal(new[] { "老玩家", "天天来" }, new[] { Label(info, "lbNick"), Label(info, "lbSign") });
        Assert.Equal("3", Desk.Players[0].HeadImgName);
    }

    [Fact]
    public void AChangedPasswordIsTheOneThatLogsInAgain()
    {
        UIManage hall = HallFixture.Start();
        Profile(hall).sm_pwd_click();
        Enter<UIFrmEditPWD>(hall, "654321");
        // The client stores the new password's hash, and the server's account holds the same hash.
        Assert.True(Engine.RunUntil(() => Desk.Players[0].pwdMd5 == MessageData.PwdMd5("654321")));
        Assert.Equal(MessageData.PwdMd5("654321"), HallFixture.Account().Pwd);

        // Closing the server's session drops the connection. The tip's OK logs in again, and
        // reaching login state 3 shows the new hash was accepted.
        HallFixture.Account().Session.Close();
        Tip(hall).sm_ok_click();
        Assert.True(Engine.RunUntil(() => MessageLogic.m_LoginState == 3));
    }

    [Fact]
    public void ARefusedEditShowsTheServersReason()
    {
        UIManage hall = HallFixture.Start();
        // Sent straight through UIManage with no edit form. A blank value is refused, and the tip
        // shows the server's text.
        hall.ChangeUserInfo(4, " ");
        Assert.Equal("修改内容不能为空", Label(Tip(hall), "lbMsg"));
    }

    [Fact]
    public void TheLoginAdIsShownInTheLobbyAndItsCloseClosesIt()
    {
        UIManage hall = HallFixture.Start();
        UIFrmAds ad = hall.GetFrm<UIFrmAds>();
        // HallFixture waits for the ad frame before returning, so the ad is visible at once and
        // its picture has loaded.
        Assert.True(ad.Visible);
        Assert.NotNull(ad.transform.Find("texAds").GetComponent<UITexture>().mainTexture);
        ad.sm_close_click();
        Assert.False(ad.Visible);
    }

    [Fact]
    public void ARechargeNoticeShowsWhatArrived()
    {
        UIManage hall = HallFixture.Start();
        // A new account's client holds 10 here, so after the notice it should hold 70.
        long had = Desk.Players[0].m_Coin1;
        // No payment completes here: the notice is the test's own, as the game server would push it.
        CDSMessageData notice = GameServer.TcpSession.NewMsg(2, MessageLogic.SCMD_INPUT_MONEY);
        // The notice body is the pay type and then the amount as a long. The amount shows on the
        // finish frame and is added to m_Coin1.
        notice.WriteDate((int)PAY_TYPE.yybw);
        notice.WriteDate(60L);
        HallFixture.Account().Session.Send(notice);
        UIFrmpay_finish finish = hall.GetFrm<UIFrmpay_finish>();
        Assert.True(Engine.RunUntil(() => finish.Visible));
        Assert.Equal("60", Label(finish, "lbCoin"));
        Assert.Equal(had + 60, Desk.Players[0].m_Coin1);
    }

    [Fact]
    public void AShopItemsBuyClickOpensTheBuyScreen()
    {
        UIManage hall = HallFixture.Start();
        hall.GetFrm<UIFrmSystem>().sm_shop_click();
        // The first item row found in the shop is the first entry of GameConfig.ShopList, so its
        // name is what the buy screen shows.
        hall.GetFrm<UIFrmShop>().GetComponentInChildren<UIShopItem>().BtnBuy_OnClick();
        UIFrmShopBuyItem buy = hall.GetFrm<UIFrmShopBuyItem>();
        Assert.True(buy.Visible);
        Assert.Equal(GameConfig.ShopList[0].ItemName, Label(buy, "lbName"));
    }

    [Fact]
    public void APurchaseReachesTheBagAndTheBuyResultAlsoAfterARestart()
    {
        UIManage hall = HallFixture.Start();
        // For example, a fresh account's 11000 falls to 1000 after the 10000 spent below.
        long coins = HallFixture.Account().Coins[0];
        hall.GetFrm<UIFrmSystem>().sm_shop_click();
        hall.GetFrm<UIFrmShop>().GetComponentsInChildren<UIShopItem>()[0].BtnBuy_OnClick();
        UIFrmShopBuyItem buy = hall.GetFrm<UIFrmShopBuyItem>();
        // One add click raises the count to 2, which the result frame shows as x2.
        buy.sm_add_click();
        buy.sm_buy_click();
        UIFrmBuyResult result = hall.GetFrm<UIFrmBuyResult>();
        // The bag item with id 1 and the visible result both come only after the server's answer,
        // so they are waited on together.
        Assert.True(Engine.RunUntil(() => result.Visible && Desk.Players[0].Bag.FindItem(1) != null));
        // The result frame joins name and count with two spaces. The bag frame, checked after the
        // restart, uses one.
        Assert.Equal(new[] { "喇叭  x2", "花费10000金币" }, new[] { Label(result, "lbName"), Label(result, "lbDesc") });
        Assert.Equal((coins - 10000).ToString(), Label(hall.GetFrm<UIFrmSystem>(), "btnHead/lbCoin"));
        Assert.Equal(coins - 10000, HallFixture.Account().Coins[0]);
        result.HiddenBuyResult();

        // Restart keeps the saved files and logs in again. The bag is then rebuilt from the
        // server.
        hall = HallFixture.Restart(MessageLogic.CurAccount.userid);
        Assert.True(Engine.RunUntil(() => Desk.Players[0].Bag.ItemList.Count > 0));
        hall.GetFrm<UIFrmSystem>().sm_bag_click();
        Assert.Equal("喇叭 x2", Label(hall.GetFrm<UIFrmBagItem>(), "lbItems"));
    }

    [Fact]
    public void APurchaseRefusedForTooFewCoinsShowsWhyAndTakesNothing()
    {
        UIManage hall = HallFixture.Start();
        // Spent elsewhere: the client still holds the 10 赖豆 of login, so its own check lets the buy through.
        HallFixture.Account().Coins[1] = 1;
        UIFrmShopBuyItem buy = hall.GetFrm<UIFrmShopBuyItem>();
        // Opens the buy screen directly with the first item priced in the second coin type,
        // without going through the shop.
        buy.ShowBuyItem(GameConfig.ShopList.Find(i => i.CoinType == 1));
        buy.sm_buy_click();
        Assert.Equal("赖豆不足", Label(Tip(hall), "lbMsg"));
        // Nothing changed on either side: the client still holds 10 and the server still holds 1.
        Assert.Equal(new long[] { 10, 1 }, new[] { Desk.Players[0].m_Coin1, HallFixture.Account().Coins[1] });
        Assert.Empty(HallFixture.Account().Items);
        // Neither an item nor a result frame came from the refused purchase.
        Assert.NotEqual(1, hall.GetFrmState<UIFrmBuyResult>());
    }

    [Fact]
    public void ThePayChannelsBackReturnsToThePayScreenWhoseVipTabShowsTheLevels()
    {
        UIManage hall = HallFixture.Start();
        hall.GetFrm<UIFrmSystem>().sm_pay_click();
        UiFrmPay pay = hall.GetFrm<UiFrmPay>();
        PayItem package = null;
        // Pay packages are built after the pay list loads, so the first PayItem is waited on and
        // kept from inside the condition.
        Assert.True(Engine.RunUntil(() => (package = pay.GetComponentInChildren<PayItem>()) != null));
        package.btnbuy();
        UIFrmPayChannel channel = hall.GetFrm<UIFrmPayChannel>();
        Assert.True(channel.Visible);
        // Closing the channel frame returns to the pay screen, which is still open underneath.
        channel.close();
        Assert.Equal(new[] { true, false }, new[] { pay.Visible, channel.Visible });

        // Clicks the second tab the way NGUI does, by sending OnClick to its object.
        pay.transform.Find("ToggleTypes1").gameObject.SendMessage("OnClick");
        Assert.False(pay.transform.Find("ToggleTypes0").GetComponent<UIToggle>().value);
        // Switching tabs turns the first toggle off and removes the package rows.
        Assert.Null(pay.GetComponentInChildren<PayItem>());
        VipItem[] rows = pay.GetComponentsInChildren<VipItem>();
        // There is one VIP row per configured level, and the second row is VIP2.
        Assert.Equal(GameConfig.VipConfig.VipInfo.Length, rows.Length);
        Assert.Equal("VIP2", Label(rows[1], "title"));
        Assert.Equal("每日领取更多VIP奖励\n专属VIP标志\n低保加倍", Label(rows[1], "body"));
    }

    [Fact]
    public void SettingsAreKeptAcrossARestartOfTheHall()
    {
        UIManage hall = HallFixture.Start();
        hall.GetFrm<UIFrmSystem>().sm_set_click();
        // Music is switched off and the sound volume lowered once. Both go to the saved settings
        // that Restart keeps.
        hall.GetFrm<UIFrmSeting>().sm_music_click();
        hall.GetFrm<UIFrmSeting>().sm_sounddown_click();

        hall = HallFixture.Restart(MessageLogic.CurAccount.userid);
        hall.GetFrm<UIFrmSystem>().sm_set_click();
        UIFrmSeting set = hall.GetFrm<UIFrmSeting>();
        Assert.Equal(new[] { "关", "70" }, new[] { Label(set, "btnMusic/lbMusic"), Label(set, "lbSoundVoice") });
        // With music off after the restart, no audio source is playing.
        Assert.DoesNotContain(SoundHelper.Self.GetComponentsInChildren<AudioSource>(), a => a.isPlaying);
    }

    // ---- rooms ----

    [Fact]
    public void ARoomIsEnteredInTheGameSceneAndLeftBackToTheLobby()
    {
        UIManage hall = EnterRoom(HallFixture.Start());
        // Scene 1 is the game scene. The lobby's room list and background are hidden while the
        // server holds the account at a desk.
        Assert.Equal(1, hall.CurrScene);
        Assert.Equal(new[] { 0, 0 }, new[] { hall.GetFrmState<UIFrmRoom>(), hall.GetFrmState<UIFrmBG>() });
        Assert.NotNull(HallFixture.Account().Desk);

        Leave();
        Assert.Equal(0, hall.CurrScene);
        // Back in scene 0 the lobby frames show again and the game frame is hidden.
        Assert.Equal(new[] { 1, 1, 0 }, new[] { hall.GetFrmState<UIFrmRoom>(), hall.GetFrmState<UIFrmBG>(), hall.GetFrmState<uiGameMain>() });
    }

    [Fact]
    public void ARoomEnteredAgainReusesTheLoadedGameScene()
    {
        UIManage hall = EnterRoom(HallFixture.Start());
        // The GameRun of the first entry is kept so it can be compared after entering another
        // room.
        GameRun run = GameRun.Self;
        Leave();
        hall.GetFrm<UIFrmRoom>().sm_room1_click();
        Assert.True(Engine.RunUntil(() => Room.currRoomInfo.roomIndex == 1));
        // The same instance means the game scene was not loaded again for room 1.
        Assert.Same(run, GameRun.Self);
        Assert.Equal(new[] { 1, 0 }, new[] { hall.GetFrmState<uiGameMain>(), hall.GetFrmState<UIFrmRoom>() });
    }

    [Fact]
    public void ACharteredRoomIsCreatedWithItsPassword()
    {
        UIManage hall = HallFixture.Start();
        hall.GetFrm<UIFrmRoom>().sm_baofang_click();
        UIFrmCharteredRoom chartered = hall.GetFrm<UIFrmCharteredRoom>();
        // Two add clicks set the server desk's stake multiple to 3.
        chartered.btnAdd1OnClick();
        chartered.btnAdd1OnClick();
        chartered.btnCreate1OnClick();
        // A password greater than 0 means the server made the room. The create frame closes once
        // it answers.
        Assert.True(Engine.RunUntil(() => Desk.DeskPwd > 0 && !chartered.Visible));
        Assert.Equal(HallFixture.Account().Desk.Pwd, Desk.DeskPwd);
        Assert.Equal(3, HallFixture.Account().Desk.DijingBeiLv);
        Assert.Equal(1, hall.CurrScene);
        // The tip shows the room number formatted into the game's own template.
        Assert.Equal(string.Format(ConstString.Constring.strBaoFangHao, Desk.DeskPwd), Label(Tip(hall), "lbMsg"));

        // A friend joins by the number; the hand's settlement is at the owner's stake. The friend
        // lets its turns lapse at once, the owner does not double.
        Socket other = LoginElsewhere("hallfriend", false);
        // The friend joins with the room's password, so it sits at the owner's desk rather than an
        // open one.
        SitElsewhere(other, "hallfriend", Desk.DeskPwd);
        Assert.True(Engine.RunUntil(() => HallFixture.Account().Desk.Hand != null));
        Send(other, 3, 1, m =>
        {
            m.WriteDate((byte)PlayerCommState.csJiabei);
            m.WriteDate(1);
            m.WriteDate(0);
        });
        // From time 0 and then every 200 ms, a timer sends a timeout for the friend's turn from a
        // thread-pool thread, so the friend never acts while the test drives the owner. It is
        // disposed once the settlement shows.
        System.Threading.Timer lapse = new System.Threading.Timer(_ => Send(other, 3, 1, m =>
        {
            m.WriteDate((byte)PlayerCommState.csTimeout);
            m.WriteDate(0);
            m.WriteDate(0);
        }), null, 0, 200);
        // The no-double button sits inside the game scene's UI and is found by path once the
        // double prompt is active.
        GameObject noDouble = GameRun.Self.transform.Find("gameUI/uiGameBegin/jiabeiFrm/btnBujiabei").gameObject;
        Assert.True(Engine.RunUntil(() => noDouble.activeInHierarchy));
        noDouble.SendMessage("OnClick");
        GameObject fen = GameRun.Self.transform.Find("gameUI/uiSuanfen/fenFrm").gameObject;
        // A whole hand is played here, so RunUntil gets a larger limit than its default.
        Assert.True(Engine.RunUntil(() => fen.activeInHierarchy, 40));
        lapse.Dispose();
        Assert.Equal("300", Label(fen.transform, "txtDijin"));
        other.Close();
    }

    [Fact]
    public void ARoomLeftAtOnceThrowsNothingAndTheNextEntryShowsTheBoxProgress()
    {
        UIManage hall = HallFixture.Start();
        // Console output is captured so any exception logged during the quick enter and leave can
        // be looked for.
        System.IO.StringWriter log = new System.IO.StringWriter();
        System.IO.TextWriter was = System.Console.Out;
        System.Console.SetOut(log);
        try
        {
            EnterRoom(hall);
            Leave();
            // The box's progress is asked for half a second after the entry.
            Engine.RunUntil(() => log.ToString().Contains("BaoXiangManager.initIcon"));
            // Two more frames let the box manager's call that was logged run to its end before the
            // output is checked.
            Engine.RunFrames(2);
        }
        finally
        {
            // Restored in finally, so a failed wait does not leave later tests writing into this
            // test's buffer.
            System.Console.SetOut(was);
        }
        Assert.DoesNotContain("Exception", log.ToString());

        EnterRoom(hall);
        // On the second entry the box manager has its progress and shows its icon.
        Assert.True(Engine.RunUntil(() => BaoXiangManager.Self.UserJd != null && BaoXiangManager.Self.Icon.gameObject.activeSelf));
    }

    [Fact]
    public void AnUnknownCharteredRoomNumberIsToldThenTheLobbyComesBack()
    {
        UIManage hall = HallFixture.Start();
        hall.GetFrm<UIFrmRoom>().sm_baofang_click();
        hall.GetFrm<UIFrmCharteredRoom>().btnFindOnClick();
        UIFrmInputNum input = hall.GetFrm<UIFrmInputNum>();
        // 99 is typed as a chartered room number that the server does not have.
        input.GetComponentInChildren<UIInput>().value = "99";
        input.sm_ok_click();
        UIFrmGirlTips tip = Tip(hall);
        Assert.Equal("包房不存在或已满", Label(tip, "lbMsg"));
        tip.sm_ok_click();
        // After the tip the hall is still in the lobby scene with the room list showing.
        Assert.Equal(0, hall.CurrScene);
        Assert.Equal(1, hall.GetFrmState<UIFrmRoom>());
    }

    [Fact]
    public void TheFirstHandsPrizeIsShownOnceDealingHasFinishedAndCredited()
    {
        UIManage hall = EnterRoom(HallFixture.Start());
        // The server balance after entering. The first hand's prize should add 1000 to it.
        long coins = HallFixture.Account().Coins[0];
        Socket other = LoginElsewhere("hallmate", false);
        SitElsewhere(other, "hallmate");
        // The prize frame shows once a second player sits down and the hand is dealt.
        Assert.True(Engine.RunUntil(() => hall.GetFrmState<UIPrizeItem>() == 1));
        Assert.Equal("初出茅庐", Label(hall.GetFrm<UIPrizeItem>(), "lbTitle"));
        Assert.Equal("1000" + ConstString.CoinName[0], Label(hall.GetFrm<UIPrizeItem>(), "lbDesc"));
        // The client's balance already includes the 1000 when the frame shows.
        Assert.Equal(coins + 1000, Desk.Players[0].m_Coin0);
        other.Close();
    }

    // A second client at the hall's desk, before the stand-in fills the seat.
    static Socket SitBeside(string userid)
    {
        Socket other = LoginElsewhere(userid, false);
        SitElsewhere(other, userid);
        // Waits until the client sees this account in seat 1, so no other player takes that seat
        // first.
        Assert.True(Engine.RunUntil(() => Desk.Players[1].Uid == GameServer.TcpServer.Accounts[userid].Uid));
        return other;
    }

    [Fact]
    public void AChatPhraseComesBackAsABubbleAtItsSeat()
    {
        EnterRoom(HallFixture.Start());
        Socket other = SitBeside("hallchat");
        // Opens the chat panel by sending OnClick to its button.
        UIFrmGameChat.Self.transform.Find("btnChat").gameObject.SendMessage("OnClick");
        // Takes the first visible phrase label. Its text is kept to compare with the bubble.
        GameObject phrase = Object.FindObjectsOfType<UILabel>().First(l => l.gameObject.name.StartsWith("UILabelDuanYu") && l.gameObject.activeInHierarchy).gameObject;
        string text = phrase.GetComponent<UILabel>().text;
        phrase.SendMessage("OnClick");
        // Seat 0 is the hall's own seat, and its bubble shows the phrase sent by the click above.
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
        // Seat 1 is the other client's seat. Its bubble shows the phrase alone, without the
        // prefix.
        uichatboxItem theirs = UIFrmGameChat.Self.transform.Find("chatBoxArr1").GetComponent<uichatboxItem>();
        Assert.True(Engine.RunUntil(() => theirs.gameObject.activeSelf));
        Assert.Equal(text, theirs.transform.Find("txt").GetComponent<UILabel>().text);
        other.Close();
    }

    // Another client buys one of an item (its shop row) and uses it on the player uid, with text.
    static void UseElsewhere(Socket s, int srcid, int uid, string text)
    {
        // Buys one of the shop row whose Srcid matches, addressed by that row's Itemid. Find
        // returns null for an unknown srcid, and the call then fails.
        Send(s, 2, MessageLogic.SCMD_BUY, m =>
        {
            m.WriteDate(GameConfig.ShopList.Find(i => i.Srcid == srcid).Itemid);
            m.WriteDate(1);
        });
        // Then uses that item with the target uid and the text. The server takes the bought one
        // out of the account's items.
        Send(s, 2, 74, m =>
        {
            m.WriteDate(srcid);
            m.WriteDate(1);
            m.WriteDate(0);
            m.WriteDate(uid);
            m.WriteDate((byte)0);
            MessageLogic.WriteString(m, text);
        });
    }

    [Fact]
    public void AHornSentByAnotherPlayerReachesTheTableAndTheLobbyBar()
    {
        UIManage hall = EnterRoom(HallFixture.Start());
        Socket other = LoginElsewhere("hallhorn", false);
        GameServer.ServerAccount sender = GameServer.TcpServer.Accounts["hallhorn"];
        // The horn is item 1, used by the sender on itself with the text.
        UseElsewhere(other, 1, sender.Uid, "大家好");
        // The shown line is the sender's nick, a full-width colon, and the text.
        string line = sender.Nick + "：大家好";
        Assert.True(Engine.RunUntil(() => uiGameLaba.Self.transform.Find("txtmsg").GetComponent<UILabel>().text == line));
        // The same line reaches the table's horn bar and the lobby's, although the hall is at the
        // table.
        Assert.Equal(line, Label(hall.GetFrm<UIFrmLaba>(), "lbMsg"));
        // The bought horn was used up.
        Assert.Empty(sender.Items);
        other.Close();
    }

    [Fact]
    public void AFlowerFromTheBagReachesTheStandInsPlayerWithItsEffectAndShowsOnItsProfile()
    {
        UIManage hall = HallFixture.Start();
        UIFrmShopBuyItem buy = hall.GetFrm<UIFrmShopBuyItem>();
        // Buys one item 5 (the flower) directly through the buy screen, then waits for it to reach
        // the bag before entering a room.
        buy.ShowBuyItem(GameConfig.ShopList.Find(i => i.Srcid == 5));
        buy.sm_buy_click();
        Assert.True(Engine.RunUntil(() => Desk.Players[0].Bag.FindItem(5) != null));
        EnterRoom(hall);
        uiUserItem head = uiUserinfo.Self.transform.Find("userArr1").GetComponent<uiUserItem>();
        // Seat 1's head shows once another player fills it.
        Assert.True(Engine.RunUntil(() => head.gameObject.activeSelf));
        uiUserfrm frm = uiUserinfo.Self.transform.Find("userFrm").GetComponent<uiUserfrm>();
        // Opens seat 1's profile frame, where the flower is given.
        head.sm_userClick();
        frm.sm_flower_click();
        UILabel score = uiEffObj.Self.transform.Find("userArr1/piaofen").GetComponent<UILabel>();
        // The flower's effect shows +1 over seat 1, and the item leaves the hall's bag.
        Assert.True(Engine.RunUntil(() => score.gameObject.activeSelf && score.text == "+1"));
        Assert.True(Engine.RunUntil(() => Desk.Players[0].Bag.FindItem(5) == null));

        head.sm_userClick();
        // The profile, asked for again, shows charm 1 and one flower received.
        Assert.True(Engine.RunUntil(() => Label(frm, "txtCharm") == "1"));
        Assert.Equal("1", Label(frm, "transShoudao/g0/num"));
    }

    [Fact]
    public void AMuteCardUsedOnTheHallAtTheTableIsToldWithTheUsersNick()
    {
        UIManage hall = EnterRoom(HallFixture.Start());
        Socket other = SitBeside("hallmute");
        // Item 4 is used by the other client on the hall's player, with no text.
        UseElsewhere(other, 4, Desk.Players[0].Uid, "");
        AllSuccesTips tip = hall.GetFrm<AllSuccesTips>();
        // The expected notice is the game's template filled with the sender's nick.
        string text = string.Format(ConstString.Constring.strJinYan, GameServer.TcpServer.Accounts["hallmute"].Nick);
        Assert.True(Engine.RunUntil(() => tip.Visible && Label(tip, "lbMsg") == text));

        // A phrase said while muted is refused: the profile asked for after it comes back, and no bubble.
        UIFrmGameChat.Self.transform.Find("btnChat").gameObject.SendMessage("OnClick");
        Object.FindObjectsOfType<UILabel>().First(l => l.gameObject.name.StartsWith("UILabelDuanYu") && l.gameObject.activeInHierarchy).gameObject.SendMessage("OnClick");
        bool profile = false;
        // Set only when the profile reply arrives. Waiting for it gives the refused phrase, sent
        // just before, time to be answered before the bubble is checked.
        MessageLogic.event_DecodeMsg_3_7 += (ret, p) => profile = true;
        uiUserinfo.Self.transform.Find("userArr1/imgHead").gameObject.SendMessage("OnClick");
        Assert.True(Engine.RunUntil(() => profile));
        Assert.False(UIFrmGameChat.Self.transform.Find("chatBoxArr0").gameObject.activeSelf);
        other.Close();
    }

    // A voice clip said by uid at its desk, until it plays.
    static void Speak(int uid)
    {
        // Posts the speaker's uid to the web server's voice upload and blocks until the post
        // completes.
        FormUrlEncodedContent form = new FormUrlEncodedContent(new Dictionary<string, string> { { "uid", uid.ToString() } });
        new HttpClient().PostAsync(GameConfig.URL_Web + "voice/upload", form).Wait();
        // Done once any audio source plays the clip named record.
        Assert.True(Engine.RunUntil(() => SoundHelper.Self.GetComponentsInChildren<AudioSource>().Any(a => a.isPlaying && a.clip.name == "record")));
    }

    [Fact]
    public void AVoiceClipSaidAtTheDeskIsPlayedWithItsHintAtTheSayersSeat()
    {
        EnterRoom(HallFixture.Start());
        Socket other = SitBeside("hallvoice");
        Speak(Desk.Players[1].Uid);
        // The talking hint shows at seat 1, the speaker's seat, and not at the hall's own seat 0.
        Assert.True(uiUserinfo.Self.transform.Find("labas1").gameObject.activeSelf);
        Assert.False(uiUserinfo.Self.transform.Find("labas0").gameObject.activeSelf);
        other.Close();
    }

    [Fact]
    public void AVoiceClipPlayedWithMusicOffLeavesTheMusicForTheNextRoom()
    {
        UIManage hall = HallFixture.Start();
        hall.GetFrm<UIFrmSystem>().sm_set_click();
        // Music is turned off and the settings frame closed before entering the room.
        hall.GetFrm<UIFrmSeting>().sm_music_click();
        hall.GetFrm<UIFrmSeting>().sm_close_click();
        EnterRoom(hall);
        Speak(Desk.Players[0].Uid);
        // The voice clip has played and no source holds it any more.
        Assert.True(Engine.RunUntil(() => SoundHelper.Self.GetComponentsInChildren<AudioSource>().All(a => a.clip == null || a.clip.name != "record")));
        Leave();

        hall.GetFrm<UIFrmSystem>().sm_set_click();
        // Music is turned back on in the lobby, so the next room should play its music.
        hall.GetFrm<UIFrmSeting>().sm_music_click();
        EnterRoom(hall);
        Assert.NotNull(HallFixture.Account().Desk);
        // The room's music clip is playing, so the earlier voice clip did not leave it off.
        Assert.Contains(SoundHelper.Self.GetComponentsInChildren<AudioSource>(), a => a.isPlaying && a.clip.name == "back2");
    }

    // ---- Escape and the login gift packs (the login prize's answer) ----

    // Escape first offers the arr12 gift pack.
    static UIFrmLibaoDl EscapeOffersTheGift(UIManage hall)
    {
        // The key press is read in the next frame, and after that one frame the gift frame is
        // already visible.
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
        UIFrmLibaoDl gift = hall.GetFrm<UIFrmLibaoDl>();
        Assert.True(gift.Visible);
        return gift;
    }

    [Fact]
    public void EscapeInTheLobbyOffersTheLoginGiftOnceThenAsksToExit()
    {
        UIManage hall = HallFixture.Start();
        UIFrmLibaoDl gift = EscapeOffersTheGift(hall);
        // The price label is the gift's m value followed by 元.
        Assert.Equal(hall.LibaoVal.arr12.m + "元", Label(gift, "lbMoney"));

        gift.sm_close_click();
        Assert.Equal(1, hall.GetFrmState<UIFrmExit>());
        // Closing the gift clears its slot, so the next Escape goes on to the exit question.
        Assert.Null(hall.LibaoVal.arr12);
    }

    [Fact]
    public void ABoughtGiftEndsUnpaidAtTheAndroidCheck()
    {
        UIManage hall = HallFixture.Start();
        // Cloned, because Coins is the server's live array. Assert.Equal then compares the two
        // arrays element by element.
        long[] coins = (long[])HallFixture.Account().Coins.Clone();
        EscapeOffersTheGift(hall).sm_buy_click();
        // The buy click clears the current gift right away.
        Assert.Null(hall.Curr_libao);
        // Until the pay list's download (when it was not loaded yet) has led to the Android check.
        Assert.True(Engine.RunUntil(() => hall.GetFrmState<UIFrmTips>() != 1));
        Assert.NotEqual(1, hall.GetFrmState<UIFrmpay_finish>());
        // No pay completed, so nothing arrived and the server's balances are unchanged.
        Assert.Equal(coins, HallFixture.Account().Coins);
    }

    [Fact]
    public void EscapeWithTheMorePanelOpenClosesItInstead()
    {
        UIManage hall = HallFixture.Start();
        hall.GetFrm<UIFrmSystem>().sm_more_click();
        // With the more panel open, Escape still offers the gift first. Closing it then only
        // closes the panel.
        EscapeOffersTheGift(hall).sm_close_click();
        // The panel's value is back to 0 and the exit question did not open.
        Assert.Equal(0, hall.GetFrm<UIFrmSystem>().ValShowMore);
        Assert.NotEqual(1, hall.GetFrmState<UIFrmExit>());
    }

    [Fact]
    public void EscapeInARoomAsksToRestartAndOkQuits()
    {
        UIManage hall = EnterRoom(HallFixture.Start());
        EscapeOffersTheGift(hall).sm_close_click();
        UIFrmGirlTips tip = hall.GetFrm<UIFrmGirlTips>();
        // In a room, closing the gift leads to the restart question instead of exit, and its OK
        // asks the engine to quit.
        Assert.Equal(ConstString.Constring.strRestart, Label(tip, "lbMsg"));
        tip.sm_ok_click();
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void ABoughtGiftsNoticeClearsOnlyItsOwnSlot()
    {
        UIManage hall = HallFixture.Start();
        Json_GetPrize_LoginPrize gifts = hall.LibaoVal;
        Login_InputInfo leaving = gifts.arr12;
        int got = 0;
        MessageLogic.event_DecodeMsg_3_8 += (type, id, num) => got++;
        // The bought notice is sent for another gift first and then for the one Escape offers.
        // After each, only the bought gift's own slot is cleared.
        foreach (Login_InputInfo bought in new[] { gifts.arr13[0], leaving })
        {
            CDSMessageData notice = GameServer.TcpSession.NewMsg(3, 8);
            notice.WriteDate(1);
            // The gift's id is stored as a string and parsed to the int the notice carries.
            notice.WriteDate(int.Parse(bought.id));
            notice.WriteDate(1);
            HallFixture.Account().Session.Send(notice);
            // The counter shows the client decoded the 3_8 notice. It is reset at the end of each
            // pass.
            Assert.True(Engine.RunUntil(() => got > 0));
            Assert.Equal(bought == leaving ? null : leaving, gifts.arr12);
            got = 0;
        }

        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
        // With the Escape gift bought, Escape goes straight to the exit question.
        Assert.Equal(1, hall.GetFrmState<UIFrmExit>());
    }

    // ---- the connection ----

    [Fact]
    public void NoServerShowsTheNoNetworkTipWhoseCloseQuits()
    {
        // Binding to port 0 lets the system choose a free port. Stopping the listener right away
        // leaves nothing listening there.
        TcpListener free = new TcpListener(System.Net.IPAddress.Loopback, 0);
        free.Start();
        int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        // HallFixture sets this port as the client's server port when the client's config check
        // finishes, so the login fails to connect.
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
        // Closing the server's session drops the hall's connection.
        HallFixture.Account().Session.Close();
        UIFrmGirlTips tip = Tip(hall);
        Assert.Equal(ConstString.Constring.strMissRestart, Label(tip, "lbMsg"));

        tip.sm_ok_click();
        // The tip's OK logs in again until login state 3.
        Assert.True(Engine.RunUntil(() => MessageLogic.m_LoginState == 3));
    }

    [Fact]
    public void AConnectionLostInARoomLogsInAgainToTheLobby()
    {
        UIManage hall = EnterRoom(HallFixture.Start());
        HallFixture.Account().Session.Close();
        Tip(hall).sm_ok_click();
        // Logging in again from a room returns to the lobby scene.
        Assert.True(Engine.RunUntil(() => MessageLogic.m_LoginState == 3 && hall.CurrScene == 0));
        // The room list shows and the game frame is hidden.
        Assert.Equal(new[] { 1, 0 }, new[] { hall.GetFrmState<UIFrmRoom>(), hall.GetFrmState<uiGameMain>() });
    }

    [Fact]
    public void ALoginElsewhereKicksTheHallWhoseTipQuits()
    {
        UIManage hall = HallFixture.Start();
        // The same userid with the kick flag set takes the account over from the hall.
        Socket other = LoginElsewhere(MessageLogic.CurAccount.userid, true);
        UIFrmGirlTips tip = Tip(hall);
        Assert.Equal(ConstString.Constring.strLoginTip12, Label(tip, "lbMsg"));
        // Cancel on the kick tip asks the engine to quit.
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
        // OK dismisses the kick tip. The other socket then closes so the hall can log back in by
        // hand.
        Tip(hall).sm_ok_click();
        other.Close();
        MessageLogic.Login_server(userid, GameConfig.TestPwd);
        Assert.True(Engine.RunUntil(() => MessageLogic.m_LoginState == 3));

        // A connection lost after logging in again gives the ordinary lost-connection tip, not the
        // kick tip.
        HallFixture.Account().Session.Close();
        Assert.Equal(ConstString.Constring.strMissRestart, Label(Tip(hall), "lbMsg"));
    }

    [Fact]
    public void ALoginToASeatedAccountInUseTakesItsSeatOverMidHandShowingTheTable()
    {
        // The last test's hall leaves its seat first, so that the stand-in's player fills this desk.
        GameServer.ServerAccount last = HallFixture.Account();
        // Reset stops the earlier hall. The wait also passes when there is no earlier account.
        Engine.Reset();
        Assert.True(Engine.RunUntil(() => last == null || last.Desk == null));
        Socket other = LoginElsewhere("hallseated", false);
        SitElsewhere(other, "hallseated");
        GameServer.ServerAccount seated = GameServer.TcpServer.Accounts["hallseated"];
        // The other client doubles; the hand goes on to the stand-in's kong.
        Assert.True(Engine.RunUntil(() => seated.Desk.Hand != null));
        // The other client doubles with 2, which later shows at its seat as 2 followed by the
        // double suffix.
        Send(other, 3, 1, m =>
        {
            m.WriteDate((byte)PlayerCommState.csJiabei);
            m.WriteDate(2);
            m.WriteDate(0);
        });
        // Waits until the hand has reached a kong, so the takeover happens mid-hand.
        Assert.True(Engine.RunUntil(() => seated.Desk.Hand != null && seated.Desk.Hand.Gang.Sum() > 0));

        // The hall logs in as the seated account, whose session is still open on the other socket.
        UIManage hall = HallFixture.Start("hallseated");
        UIFrmGirlTips tip = Tip(hall);
        Assert.Equal(ConstString.Constring.strLoginTip13, Label(tip, "lbMsg"));
        // OK on the takeover tip loads the table, where the missing-suit marker already shows at
        // seat 1.
        tip.sm_ok_click();
        Assert.True(Engine.RunUntil(() => hall.GetFrmState<uiGameMain>() == 1 && uiUserinfo.Self != null && uiUserinfo.Self.transform.Find("dingQueArr1").gameObject.activeSelf));
        Assert.Equal(1, hall.CurrScene);
        Assert.True(MessageLogic.IsInGameing);
        // Seat 0 is the client's own seat and now shows the taken-over account. Seat 1 shows the
        // client's player 1.
        Assert.Equal(Desk.Players[1].Nick, Label(uiUserinfo.Self, "userArr1/lbNick"));
        Assert.Equal(seated.Nick, Label(uiUserinfo.Self, "userArr0/lbNick"));
        Assert.Equal("2" + GameString.cnString.Sf_bei, Label(uiUserinfo.Self, "jiabeiArr0"));
        Assert.True(uiUserinfo.Self.transform.Find("dingQueArr0").gameObject.activeSelf);
        Assert.True(Engine.RunUntil(() => uiBtnFunction.Self != null && uiBtnFunction.Self.transform.Find("txtCurrShow").gameObject.activeSelf));
        // The current stake label shows 100 once the function bar is up.
        Assert.Equal("100", Label(uiBtnFunction.Self, "txtCurrShow"));
        // The box's progress for the table's room is asked for (getUserJd finds the room).
        Assert.True(Engine.RunUntil(() => BaoXiangManager.Self.UserJd != null));

        // The hand ends with the taken-over seat's countdowns; then leaving frees the seat.
        Assert.True(Engine.RunUntil(() => !MessageLogic.IsInGameing, 30));
        // Leaving after the hand ends frees the server desk the taken-over account held.
        Leave();
        Assert.Null(seated.Desk);
        other.Close();
    }
}
