/*
 * Drives MessageLogic's login against the in-process test server and checks its packet receive
 * path. Begin clears the last test's engine state, hall handlers and saved account file, then
 * returns the server's port. StartLogic starts a fresh MessageLogic and points it at that port.
 * RawLogin keeps a second session open on a plain socket, so a test can make MessageLogic meet an
 * existing login or be kicked by a new one. The last test replaces the server with its own
 * listener and sends hand-built packets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The login through MessageLogic against the server stand-in, and MessageLogic's receive path.
public class LoginTests
{
    // Ends the previous test's MessageLogic (and its session) and a hall's handlers, and deletes the
    // saved account list.
    static int Begin()
    {
        // Resetting first means no handler or MessageLogic from an earlier test can react to this
        // test's traffic.
        Engine.Reset();
        HallFixture.DropHandlers();
        if (File.Exists(AccountPath()))
            File.Delete(AccountPath());
        TestServer.EnsureStarted();
        // The port comes from the server's own settings, so the client and server always agree on
        // it.
        return (int)GameServer.Server.Settings["ServerPort"];
    }

    static void StartLogic(int port)
    {
        // Each call starts from a clean engine, so calling this a second time in one test models a
        // fresh program start.
        Engine.Reset();
        // The start-up reads the settings again; the port is set once it has.
        Event_Arg setPort = null;
        setPort = (type, arg) =>
        {
            // Setting the port earlier would be overwritten when the start-up reloads the
            // settings, so it is set from inside the finish event.
            GameConfig.ServerPort = port;
            MessageLogic.event_FinishCheckconfig -= setPort;
        };
        MessageLogic.event_FinishCheckconfig += setPort;
        // Adding the component is what starts MessageLogic's start-up, so the handler above must
        // already be subscribed.
        new GameObject("MessageLogic").AddComponent<MessageLogic>();
    }

    static string AccountPath()
    {
        return Path.Combine(Application.persistentDataPath, MessageLogic.AccountFile);
    }

    static byte[] Packet(ushort cmd, ushort scmd, Action<CDSMessageData> body)
    {
        CDSMessageData msg = new CDSMessageData();
        // Uid and token are 0 because these packets are built before any login has assigned them.
        msg.InitMessageHead(cmd, scmd, 0, 0);
        body(msg);
        // Pack turns the message into the byte form that is sent on the wire.
        return MessageLogic.Pack(msg);
    }

    // The settings file's account logging in from a plain socket, once the stand-in has answered.
    static Socket RawLogin(int port, bool kick)
    {
        Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        s.ReceiveTimeout = 5000;
        // A 5-second receive timeout makes a silent server fail the test rather than hang it.
        s.Connect(GameConfig.ServerHost, port);
        s.Send(Packet(MessageLogic.CMD_LOGIN, MessageLogic.SCMD_HALL_LOGIN, m =>
        {
            m.WriteDate(HallConfig.Hall_Login_Ver);
            MessageLogic.WriteString(m, GameConfig.TestUserid);
            MessageLogic.WriteString(m, MessageData.PwdMd5(GameConfig.TestPwd));
            MessageLogic.WriteString(m, "");
            m.WriteDate(0);
            m.WriteDate(GameConfig.GameId);
            // The last byte is the kick flag: 1 asks the server to end a session already logged in
            // on this account.
            m.WriteDate(kick ? (byte)1 : (byte)0);
        }));
        // Blocks until the server's first reply. The socket is returned still open, so its session
        // stays logged in.
        s.Receive(new byte[1024]);
        return s;
    }

    [Fact]
    public void LoginFillsThePlayerAndSavesTheListThatTheNextStartUses()
    {
        int port = Begin();
        List<int> from = new List<int>();
        // Records each result code from user-info loading, one entry for each start.
        MessageLogic.event_GetUserInfo_Finish += (r, userid, pwd, nick, sp) => from.Add(r);
        StartLogic(port);
        Assert.True(Engine.RunUntil(() => MessageLogic.m_LoginState == 3));
        // The uid check only asserts that the uid is above 10000.
        Assert.True(Desk.Players[0].Uid > 10000);
        Assert.Equal(10000, Desk.Players[0].m_Coin0);
        Assert.Equal(GameConfig.TestUserid, MessageLogic.CurAccount.userid);
        Assert.Contains(GameConfig.TestUserid, File.ReadAllText(AccountPath()));
        // Time_Server is expected to be set from the server's reply during login.
        Assert.True(MessageLogic.Time_Server > 100);

        StartLogic(port);
        Assert.True(Engine.RunUntil(() => MessageLogic.m_LoginState == 3));
        // The first start (no saved list) reports 3 and the second, which finds the list saved by
        // the first, reports 2.
        Assert.Equal(new[] { 3, 2 }, from.ToArray());
    }

    [Fact]
    public void SecondLoginGetsUserStateAndWithIsKickTakesTheSessionOver()
    {
        int port = Begin();
        // This session holds the account, so MessageLogic's own login below is expected to be
        // answered with UserState.
        Socket first = RawLogin(port, false);

        List<int> logins = new List<int>();
        MessageLogic.event_Login += (r, p, desc) => logins.Add(r);
        StartLogic(port);
        Assert.True(Engine.RunUntil(() => logins.Count > 0));
        Assert.Equal((int)LoginRet.UserState, logins[0]);
        MessageLogic.IsKick = true;
        // With IsKick set, the re-login sent after 0.1 seconds asks the server to take the session
        // over from the raw socket.
        MessageLogic.Start_SendReLogin(0.1f);
        Assert.True(Engine.RunUntil(() => MessageLogic.m_LoginState == 3));
        first.Close();

        // Now MessageLogic's session is the one kicked: 2_2, then the close.
        List<string> seen = new List<string>();
        MessageLogic.event_DecodeMsg_2_2 += () => seen.Add("2_2");
        MessageLogic.event_Socket_Close += type => seen.Add("close" + type);
        // The kick flag is now turned against MessageLogic's session. The test expects 2_2 first
        // and then a close of type 2, in that order.
        Socket third = RawLogin(port, true);
        Assert.True(Engine.RunUntil(() => seen.Count == 2));
        Assert.Equal(new[] { "2_2", "close2" }, seen.ToArray());
        third.Close();
    }

    [Fact]
    public void PacketsComeOutWholeWhetherJoinedInOneReadOrSplitAcrossReads()
    {
        Begin();
        // Port 0 lets the OS pick a free port, so here MessageLogic connects to this listener
        // rather than to the test server.
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        List<long> got = new List<long>();
        MessageLogic.event_DecodeMsg_2_31 += (opt, r, coin1, coin2) => got.Add(opt * 1000 + coin1 + coin2);
        StartLogic(((IPEndPoint)server.LocalEndpoint).Port);
        // Pending turns true once MessageLogic has connected.
        Assert.True(Engine.RunUntil(() => server.Pending()));
        Socket s = server.AcceptSocket();
        // Each 2_31 packet carries opt, 1, 10 and 20, so the handler above records opt*1000 + 30;
        // for example, opt 2 gives 2030.
        Func<int, byte[]> p231 = opt => Packet(2, 31, m => { m.WriteDate(opt); m.WriteDate(1); m.WriteDate(10L); m.WriteDate(20L); });

        byte[] a = p231(1), b = p231(2), c = p231(3);
        byte[] joined = new byte[a.Length + b.Length];
        a.CopyTo(joined, 0);
        b.CopyTo(joined, a.Length);
        // Two whole packets in one send must still raise two events.
        s.Send(joined);
        Assert.True(Engine.RunUntil(() => got.Count == 2));

        // Only the first 25 bytes of c go out, leaving an incomplete packet in the receive buffer.
        s.Send(c, 0, 25, SocketFlags.None);
        // Pumps frames for 0.3 seconds with no stop condition, so any early decode of the partial
        // packet would show in the count below.
        Engine.RunUntil(() => false, 0.3f);
        Assert.Equal(2, got.Count);
        // The rest of c completes the packet, and it must decode exactly once.
        s.Send(c, 25, c.Length - 25, SocketFlags.None);
        Assert.True(Engine.RunUntil(() => got.Count == 3));
        Assert.Equal(new long[] { 1030, 2030, 3030 }, got.ToArray());
        s.Close();
        server.Stop();
    }
}
