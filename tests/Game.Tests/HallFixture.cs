using System.IO;
using System.Reflection;
using UnityEngine;

// The hall started as the host starts it (HallScene.Build), logged in against the server stand-in.
public static class HallFixture
{
    static int accounts;

    /// <summary>
    /// A clean hall (nothing saved) logged in with userid (a new account on the stand-in when none is given), to
    /// the game server on port (the settings' when 0).
    /// </summary>
    public static UIManage Start(string userid = null, int port = 0)
    {
        foreach (string saved in new[] { MessageLogic.AccountFile, GameConfig.GameSetFile })
        {
            string file = Path.Combine(Application.persistentDataPath, saved);
            if (File.Exists(file))
                File.Delete(file);
        }
        return Restart(userid ?? "hall" + (++accounts), port);
    }

    /// <summary>
    /// The hall started again over what the last one saved (its account list and settings), as when
    /// the host is started anew; user logs in if no account was saved.
    /// </summary>
    public static UIManage Restart(string user, int port = 0)
    {
        Engine.Reset();
        TestServer.EnsureStarted();
        DropHandlers();
        // The web managers are made once, and a request cut off with the old hall would keep its guard.
        foreach (System.Type t in new[] { typeof(BaoXiangManager), typeof(ShareManager), typeof(TicketExchangeManager) })
        {
            t.GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }
        Desk.Players = (Player[])typeof(Desk).GetMethod("NewPlayers", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
        Room.currRoomInfo = new CurrRoomInfo();
        // Once: a later test's start (LoginTests) reads the settings' account again.
        Event_Arg setUser = null;
        setUser = (type, arg) =>
        {
            GameConfig.TestUserid = user;
            if (port > 0)
                GameConfig.ServerPort = port;
            MessageLogic.event_FinishCheckconfig -= setUser;
        };
        MessageLogic.event_FinishCheckconfig += setUser;

        HallScene.Build();
        // Until the lobby is shown with the login prize's answer (its gift packs) and the login ad, or
        // a tip stops the login.
        Engine.RunUntil(() => (UIManage.Self.GetFrmState<UIFrmRoom>() == 1 && UIManage.Self.LibaoVal != null && UIManage.Self.GetFrmState<UIFrmAds>() == 1)
            || UIManage.Self.GetFrmState<UIFrmGirlTips>() == 1);
        return UIManage.Self;
    }

    /// <summary>
    /// What the code keeps statically outlives a destroyed hall: UIManage never detaches its
    /// handlers (which would still ask for the login prize), and nothing renews the desk's players.
    /// </summary>
    public static void DropHandlers()
    {
        foreach (System.Type t in new[] { typeof(MessageLogic), typeof(Desk) })
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
            {
                if (typeof(System.Delegate).IsAssignableFrom(f.FieldType))
                    f.SetValue(null, null);
            }
        }
    }

    public static GameServer.ServerAccount Account()
    {
        return GameServer.TcpServer.FindByUid(Desk.Players[0].Uid);
    }
}
