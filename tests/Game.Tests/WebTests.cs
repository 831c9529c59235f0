/*
 * Each test starts the shared test server, sends an asynchronous web call whose callback writes
 * into a local, and pumps Engine.RunUntil until that local changes. Static state in Desk, Award
 * and gameid is reset or overwritten before each request.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The web managers against the server stand-in's web API.
public class WebTests
{
    /// <summary>
    /// Empty MonoBehaviour that gives Award's coroutine a component to run on.
    /// </summary>
    public class Host : MonoBehaviour
    {
    }

    /// <summary>
    /// The uid and server time are set after Engine.Reset so they apply to the freshly reset state.
    /// </summary>
    static void Start(int uid)
    {
        TestServer.EnsureStarted();
        Engine.Reset();
        Desk.Players[0].Uid = uid;
        MessageLogic.Time_Server = 1000;
    }

    [Fact]
    public void ApiRequestIsSignedAndAnswered()
    {
        Start(7001);
        int status = -1;
        string text = null;
        ApiWWW.request("BaoXiang", "getJdConf", null, null, (s, m, a, t) => { status = s; text = t; });
        Assert.True(Engine.RunUntil(() => status != -1));
        Assert.Equal(0, status);
        Assert.Contains("\"val1\"", text);
    }

    [Fact]
    public void AwardListExchangeAndUserInfo()
    {
        HallFixture.Start();
        Assert.Equal(500, Desk.Players[0].m_Coin5);
        Award.mon = new GameObject("award").AddComponent<Host>();
        Award.mon.StartCoroutine(Award.askAwardXml());
        Assert.True(Engine.RunUntil(() => Award.IsLoadXml));
        // Index 1 holds the prize exchanged below; index 0 should hold two prizes.
        GameAwards tel = Award.awardCurrAwardArr[1][0];
        Assert.Equal(1, tel.awardType);
        Assert.Equal(2, Award.awardCurrAwardArr[0].Count);

        // Without a phone number the exchange is refused, with one it is paid from the account's
        // 兑换券, m_Coin5.
        Award.dh_myinfo = new dh_userInfo();
        int ret = -1;
        Award.askGetPrize(tel, r => ret = r);
        Assert.True(Engine.RunUntil(() => ret != -1));
        Assert.Equal((int)GameConfig.enPrizeRetState.enNoUserInfo, ret);
        Award.dh_myinfo.TelMoney = "13800000000";
        // Back to -1 so RunUntil waits for the second answer instead of seeing the first.
        ret = -1;
        Award.askGetPrize(tel, r => ret = r);
        Assert.True(Engine.RunUntil(() => ret != -1));
        Assert.Equal((int)GameConfig.enPrizeRetState.enSuccess, ret);
        // Starting from 500, a coinVal of 100 leaves 400 in both the player and the server
        // account.
        Assert.Equal(500 - tel.coinVal, Desk.Players[0].m_Coin5);
        Assert.Equal(500 - tel.coinVal, HallFixture.Account().Coins[5]);
        // A prize priced in coin type 4 is checked against the player's coin 4.
        GameAwards points = new GameAwards() { coinType = 4, coinVal = 10 };
        // The balance exactly equals the price, so an equal balance must be enough.
        Desk.Players[0].m_Coin4 = 10;
        Assert.Equal((int)GameConfig.enNewAwardRslt.enSuccess, points.CheckAward(Desk.Players[0]));

        Award.dh_myinfo = new dh_userInfo();
        Award.askGetUserInfo();
        Assert.True(Engine.RunUntil(() => Award.dh_myinfo.TelMoney == "13800000000"));
    }

    [Fact]
    public void GameIconIsDownloadedThenRead()
    {
        Start(7003);
        gameid g = new gameid() { ico = "webtest.png" };
        if (File.Exists(GameConfig.ImgDataPath + g.ico))
        {
            File.Delete(GameConfig.ImgDataPath + g.ico);
        }
        gameid done = null;
        DownGameIcoCallBack h = x => done = x;
        gameid.GameIcoDown += h;
        try
        {
            // With no file on disk, the first read returns null and starts the download.
            Assert.Null(g.GetGameIco());
            Assert.True(Engine.RunUntil(() => done == g));
            Assert.NotNull(g.GetGameIco());
            Assert.NotNull(new gameid() { ico = g.ico }.GetGameIco());
        }
        finally
        {
            // Removing the handler keeps the static event from firing into later tests.
            gameid.GameIcoDown -= h;
        }
    }
}
