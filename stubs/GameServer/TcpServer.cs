// The game protocol part of the server stand-in (CDSMessageData packets over TCP): the account
// store and the desks in memory, one TcpSession a connection, and a timer that steps the desks.
// Packet numbers and body layouts are MessageLogic's.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
    public static class TcpServer
    {
        // Every session handles its packets inside this lock, so the store needs no other.
        public static readonly object Lock = new object();
        public static Dictionary<string, ServerAccount> Accounts = new Dictionary<string, ServerAccount>();
        public static List<ServerDesk> Desks = new List<ServerDesk>();
        static TcpListener listener;
        static int nextUid = 10001;
        static Random random = new Random();

        public static void Start(string host, int port)
        {
            listener = new TcpListener(IPAddress.Parse(host), port);
            listener.Start();
            Thread t = new Thread(AcceptLoop);
            t.IsBackground = true;
            t.Start();
            Thread timer = new Thread(TickLoop);
            timer.IsBackground = true;
            timer.Start();
        }

        static void TickLoop()
        {
            while (true)
            {
                Thread.Sleep(50);
                lock (Lock)
                {
                    long now = Environment.TickCount64;
                    foreach (ServerDesk desk in Desks.ToArray())
                        desk.Tick(now);
                }
            }
        }

        static void AcceptLoop()
        {
            while (true)
            {
                Socket s = listener.AcceptSocket();
                new TcpSession(s).Start();
            }
        }

        public static int Now()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        public static ServerAccount Register(string userid, string pwd, string nick, int sp)
        {
            ServerAccount a = new ServerAccount();
            a.Uid = nextUid++;
            a.Pwd = pwd;
            a.Nick = nick.Length > 0 ? nick : "玩家" + a.Uid;
            a.Sp = sp;
            Accounts[userid] = a;
            return a;
        }

        public static ServerAccount FindByUid(int uid)
        {
            foreach (ServerAccount a in Accounts.Values)
            {
                if (a.Uid == uid)
                    return a;
            }
            return null;
        }

        /// <summary>
        /// Coins given to the account (a task, a prize): its client is told the new balance by a 3_7
        /// of its own uid. The caller holds Lock.
        /// </summary>
        public static void Credit(ServerAccount a, int coinType, long val)
        {
            a.Coins[coinType] += val;
            if (a.Session != null)
                a.Session.Send(TcpSession.ProfileMsg(a.Uid, a));
        }

        /// <summary>
        /// A seat in the room: a private desk by its password, a new private desk when a stake
        /// multiplier is given, else a public desk with a free seat or a new one. Null when the
        /// password names no desk with a free seat (the player then keeps the seat it had).
        /// </summary>
        public static ServerDesk Sit(ServerAccount a, int roomIndex, byte dijingBeiLv, int pwd)
        {
            if (pwd > 0 && Desks.Find(d => d.Pwd == pwd && d.FreeSite() >= 0) == null)
                return null;
            Leave(a);
            ServerDesk desk = null;
            if (pwd > 0)
            {
                desk = Desks.Find(d => d.Pwd == pwd && d.FreeSite() >= 0);
                if (desk == null)
                    return null;
            }
            else if (dijingBeiLv == 0)
            {
                desk = Desks.Find(d => d.Pwd == 0 && d.RoomIndex == roomIndex && d.FreeSite() >= 0);
            }
            if (desk == null)
            {
                desk = new ServerDesk();
                desk.RoomIndex = roomIndex;
                desk.DijingBeiLv = dijingBeiLv;
                if (dijingBeiLv > 0)
                {
                    desk.Pwd = random.Next(100000, 1000000);
                    desk.Owner = a.Uid;
                }
                Desks.Add(desk);
            }
            a.Site = (byte)desk.FreeSite();
            desk.Seats[a.Site] = a;
            a.Desk = desk;
            a.Ready = true;
            return desk;
        }

        /// <summary>
        /// The stand-in's own player takes the free seat: a new account with five times the room's
        /// minimum.
        /// </summary>
        public static void SitBot(ServerDesk desk, int site)
        {
            ServerAccount bot = Register("robot" + nextUid, string.Empty, "陪玩" + nextUid, 0);
            bot.Bot = true;
            bot.Ready = true;
            bot.Coins[0] = Server.Room(desk.RoomIndex).MinCoin * 5;
            bot.Site = (byte)site;
            desk.Seats[site] = bot;
            bot.Desk = desk;
            desk.Seated(bot);
        }

        /// <summary>
        /// a leaves its seat, which ends a hand in play. A desk left to the stand-in's player is
        /// removed; a player left alone is told (3_3) and waits for the seat to be filled again.
        /// </summary>
        public static void Leave(ServerAccount a)
        {
            ServerDesk desk = a.Desk;
            if (desk == null)
                return;
            desk.Seats[a.Site] = null;
            a.Desk = null;
            bool inHand = desk.Hand != null;
            desk.Hand = null;
            ServerAccount other = desk.Seats[1 - a.Site];
            if (other == null || other.Bot)
            {
                if (other != null)
                    other.Desk = null;
                Desks.Remove(desk);
                return;
            }
            if (inHand)
                other.Ready = true;
            if (other.Session != null)
            {
                CDSMessageData msg = TcpSession.NewMsg(3, MessageLogic.SCMD_LEAVE);
                msg.WriteDate(a.Site);
                other.Session.Send(msg);
            }
            desk.Schedule(ServerDesk.FillWait);
        }

        /// <summary>
        /// Sends to everyone seated at the desk but the one given (null: everyone).
        /// </summary>
        public static void SendDesk(ServerDesk desk, ServerAccount except, CDSMessageData msg)
        {
            foreach (ServerAccount a in desk.Seats)
            {
                if (a != null && a != except && a.Session != null)
                    a.Session.Send(msg);
            }
        }

        /// <summary>
        /// A voice clip said by uid at its desk: 3_11 to everyone there (as desk chat is), with the
        /// clip's URL on the web part (voice/{name}).
        /// </summary>
        public static void PushVoice(int uid, string name)
        {
            lock (Lock)
            {
                ServerAccount a = FindByUid(uid);
                if (a == null || a.Desk == null)
                    return;
                CDSMessageData msg = TcpSession.NewMsg(3, 11);
                msg.WriteDate((int)ChatType.voice);
                msg.WriteDate(a.Uid);
                msg.WriteDate((int)a.Site);
                msg.WriteDate((byte)1);
                MessageLogic.WriteString(msg, a.Nick);
                MessageLogic.WriteString(msg, (string)Server.Settings["URL_Web"] + "voice/" + name);
                SendDesk(a.Desk, null, msg);
            }
        }
    }
}
