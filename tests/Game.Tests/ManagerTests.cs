/*
 * Exercises the hall's web-backed managers: the treasure box, sharing and the ticket exchange.
 * Each test starts the hall through HallFixture, which must end logged in, and then acts as its
 * own player. Each test sets its own uid, so server-side progress and prize state from one test
 * does not leak into another. Results are read back through manager fields, the modal tip's label
 * text and captured console output. The engine is pumped with Engine.RunUntil until the expected
 * state shows up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The web managers in the hall as the program starts it (UIManage present and logged in),
// against the server stand-in; each test then acts as its own player.
public class ManagerTests : IDisposable
{
    public void Dispose()
    {
        // xUnit disposes the class after each test, so the room info a test changed is replaced
        // before the next test runs.
        Room.currRoomInfo = new CurrRoomInfo();
    }

    static void StartHall(int uid)
    {
        HallFixture.Start();
        Assert.Equal(3, MessageLogic.m_LoginState);
        // The uid is set after login, so the managers' web requests go out for this test's player.
        Desk.Players[0].Uid = uid;
        Room.currRoomInfo.roomIndex = 0;
    }

    static string TipText()
    {
        UIFrmTipsModal tip = UIManage.Self.GetFrm<UIFrmTipsModal>();
        // Returns null while the tip is hidden, so a check for a given text cannot match a stale
        // label.
        return tip.Visible ? tip.transform.Find("lbMsg").GetComponent<UILabel>().text : null;
    }

    static string CaptureLog(Action run, Func<string, bool> done)
    {
        StringWriter log = new StringWriter();
        TextWriter was = Console.Out;
        // Console output is redirected so that the managers' error lines can be searched.
        Console.SetOut(log);
        try
        {
            run();
            // Frames are pumped until the log satisfies done. The result of RunUntil is not
            // checked, so the caller's asserts on the log decide pass or fail.
            Engine.RunUntil(() => done(log.ToString()));
        }
        finally
        {
            // Restored in finally so a throwing run or an assert does not leave Console.Out
            // redirected for later tests.
            Console.SetOut(was);
        }
        return log.ToString();
    }

    // ---- the treasure box ----

    static BaoXiangManager StartBox(int uid)
    {
        StartHall(uid);
        BaoXiangManager box = BaoXiangManager.Self;
        // Init must finish before the progress and prize requests are made, so the helper waits
        // for IsInited first.
        box.Init();
        Assert.True(Engine.RunUntil(() => box.IsInited));
        box.getUserJd(1);
        box.getBoxPrize(false);
        // Both replies are awaited together, because either can arrive first.
        Assert.True(Engine.RunUntil(() => box.UserJd != null && box.BoxPrizeData != null));
        return box;
    }

    [Fact]
    public void TreasureBoxLoadsRefreshesAndOpens()
    {
        BaoXiangManager box = StartBox(7201);
        Assert.Equal(3, box.Need);
        Assert.Equal(0, box.Done);
        Assert.Equal(3, box.BoxPrizeData.list.Count);

        BaoXiangBoxPrizeData drawn = box.BoxPrizeData;
        box.refresh();
        // A refresh is detected by BoxPrizeData being replaced with a new object, not by its
        // contents.
        Assert.True(Engine.RunUntil(() => box.BoxPrizeData != drawn));

        for (int i = 0; i < 3; i++)
        {
            // Three progress steps are added on the server so the box's need of 3 is met before
            // the reward is claimed.
            GameServer.WebApi.AddBoxProgress(7201, 0);
        }
        box.Icon.OnClick();
        box.getReward(0);
        // Claiming the reward moves the box on: Need changes from 3 to 5, matching the 5 that
        // getJdConfById(2) gives in the next test.
        Assert.True(Engine.RunUntil(() => box.Need == 5));
    }

    [Fact]
    public void JdConfByIdLooksItsIdUp()
    {
        BaoXiangManager box = StartBox(7202);

        Assert.Equal(5, box.getJdConfById(2).val1);
    }

    [Fact]
    public void RefreshWorksAgainAfterAFailedRefresh()
    {
        BaoXiangManager box = StartBox(7204);
        box.Icon.OnClick();
        // The first three refreshes each replace the prize data.
        for (int i = 0; i < 3; i++)
        {
            BaoXiangBoxPrizeData drawn = box.BoxPrizeData;
            box.Frm.btnRefresh();
            Assert.True(Engine.RunUntil(() => box.BoxPrizeData != drawn));
        }
        box.Frm.btnRefresh();
        // The fourth refresh is expected to be refused with this tip.
        Assert.True(Engine.RunUntil(() => TipText() == "今日刷新次数已用完"));
        UIManage.Self.GetFrm<UIFrmTipsModal>().sm_ok_click();

        // After the refusal was dismissed, the button must act again. Another refresh has to bring
        // back the same tip within the limit of 3.
        box.Frm.btnRefresh();

        Assert.True(Engine.RunUntil(() => TipText() == "今日刷新次数已用完", 3));
    }

    // ---- sharing ----

    [Fact]
    public void TheSharesAnswerThroughTheReceiverLetsThePrizeBeTakenOnce()
    {
        UIManage hall = HallFixture.Start();
        hall.GetFrm<UIFrmSystem>().sm_share_click();
        UIFrmShare frm = hall.GetFrm<UIFrmShare>();
        GameObject btnGet = frm.transform.Find("btnGet").gameObject;
        // The share screen has to finish loading its data before sharing or claiming can work.
        Assert.True(Engine.RunUntil(() => ShareManager.Self.IsInited));
        frm.sm_share_click();
        // Sharing itself shows no tip; the result only arrives through the callback below.
        Assert.Null(TipText());
        // The share SDK's answer, as UnitySendMessage delivers it.
        hall.gameObject.SendMessage("shareCallBack", "0");
        // A result of "0" is expected to enable the claim button.
        Assert.True(btnGet.activeSelf);
        frm.sm_get_click();
        Assert.True(Engine.RunUntil(() => TipText() == "分享奖励领取成功"));
        Assert.True(ShareManager.Self.IsPrizeGet);
        hall.GetFrm<UIFrmTipsModal>().sm_ok_click();

        ShareInitData taken = ShareManager.Self.Data;
        hall.GetFrm<UIFrmSystem>().sm_share_click();
        // Opening the screen again reloads Data, seen as a new object, so the second claim uses
        // fresh state from the server.
        Assert.True(Engine.RunUntil(() => ShareManager.Self.Data != taken));
        hall.gameObject.SendMessage("shareCallBack", "0");
        frm.sm_get_click();
        // The same player's second claim is refused with the already-claimed tip.
        Assert.True(Engine.RunUntil(() => TipText() == "分享奖励已领取"));
    }

    [Fact]
    public void PrizeBeforeInitIsLoggedAsThePrizesAndARefusedPrizeShowsWhy()
    {
        StartHall(7302);
        // With Data cleared, GetPrize runs before any init data exists.
        ShareManager.Self.Data = null;

        // The log is expected to name GetPrizeCallback as the method that failed.
        string log = CaptureLog(() => ShareManager.Self.GetPrize(), s => s.Contains("Error: ShareManager."));
        Assert.Contains("Error: ShareManager.GetPrizeCallback:", log);

        ShareManager.Self.GetPrize();
        // The same call again, now expected to end in the already-claimed tip.
        Assert.True(Engine.RunUntil(() => TipText() == "分享奖励已领取"));
    }

    // ---- the ticket exchange ----

    [Fact]
    public void TicketExchangeAsksForAContactThenPaysItsCoins()
    {
        HallFixture.Start();
        // The account's coin count on the server is read before the exchange, so the payout can be
        // checked as a difference.
        long coins = HallFixture.Account().Coins[0];
        TicketExchangeManager tickets = TicketExchangeManager.Self;
        // The list is cleared so the count check below sees only what init(2) loads.
        tickets.InfoList = new List<TicketExchangeInfo>();
        tickets.init(2);
        Assert.True(Engine.RunUntil(() => tickets.InfoList.Count == 2));
        Assert.Null(tickets.Contact);
        Assert.Equal(20, tickets.ItemVal);

        tickets.exchange(2, 1);
        // An exchange without a contact is refused with a tip asking for one first.
        Assert.True(Engine.RunUntil(() => TipText() == "请先填写联系方式"));

        tickets.contact(2, "13800000000", "", "");
        Assert.True(Engine.RunUntil(() => tickets.Contact != null));
        tickets.exchange(2, 1);
        // After the exchange, entry 1 is expected to show my_val 10 and g_left 99.
        Assert.True(Engine.RunUntil(() => tickets.GetInfoById(1).my_val == 10));
        Assert.Equal(99, tickets.GetInfoById(1).g_left);
        Assert.True(Engine.RunUntil(() => Desk.Players[0].m_Coin0 == coins + 10000));
        // The 10000 coins must show both in the seat's player and in the server's account.
        Assert.Equal(coins + 10000, HallFixture.Account().Coins[0]);
    }

    [Fact]
    public void UnreadableContactReplyIsLoggedAsTheContacts()
    {
        // The reply handler is private, so reflection is used to feed it a reply directly with no
        // web request.
        MethodInfo callback = typeof(TicketExchangeManager).GetMethod("contactCallback", BindingFlags.Instance | BindingFlags.NonPublic);

        // done always returns true, so no frames are waited for; the handler logs while it runs.
        string log = CaptureLog(() => callback.Invoke(TicketExchangeManager.Self, new object[] { 0, string.Empty, null, "{\"data\":1}" }), s => true);

        Assert.Contains("Error: TicketExchangeManager.contactCallback:", log);
    }
}
