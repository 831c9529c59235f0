// Stand-in for one client connection of the game server: reads CDSMessageData packets and answers
// them from the in-memory store (TcpServer).
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
    public class TcpSession
    {
        // How long a 禁言卡 mutes its target's desk chat, s.
        const int MuteSeconds = 30;
        Socket socket;
        cirularqueue queue = new cirularqueue(64 * 1024);
        ServerAccount account;

        public TcpSession(Socket s)
        {
            socket = s;
        }

        public void Start()
        {
            Thread t = new Thread(Run);
            t.IsBackground = true;
            t.Start();
        }

        void Run()
        {
            byte[] buf = new byte[4096];
            while (true)
            {
                int n = 0;
                try
                {
                    n = socket.Receive(buf);
                }
                catch (Exception)
                {
                }
                if (n <= 0)
                    break;
                queue.Add2Queue(buf, 0, n);
                CDSMessageData msg;
                while ((msg = MessageLogic.TakeMessage(queue)) != null)
                {
                    lock (TcpServer.Lock)
                    {
                        Handle(msg);
                    }
                }
            }
            lock (TcpServer.Lock)
            {
                if (account != null && account.Session == this)
                {
                    TcpServer.Leave(account);
                    account.Session = null;
                }
                account = null;
            }
            Close();
        }

        public static CDSMessageData NewMsg(ushort cmd, ushort scmd)
        {
            CDSMessageData msg = new CDSMessageData();
            msg.InitMessageHead(cmd, scmd, 0, 0);
            return msg;
        }

        public void Send(CDSMessageData msg)
        {
            byte[] data = MessageLogic.Pack(msg);
            lock (this)
            {
                try
                {
                    socket.Send(data);
                }
                catch (Exception)
                {
                }
            }
        }

        public void Close()
        {
            try
            {
                socket.Shutdown(SocketShutdown.Both);
            }
            catch (Exception)
            {
            }
            socket.Close();
        }

        /// <summary>
        /// False once the peer has closed the connection (readable with nothing to read).
        /// </summary>
        public bool Alive()
        {
            try
            {
                return !(socket.Poll(0, SelectMode.SelectRead) && socket.Available == 0);
            }
            catch (Exception)
            {
                return false;
            }
        }

        void Handle(CDSMessageData msg)
        {
            int key = msg.MessageCmd * 1000 + msg.MessageSCmd;
            if (key == MessageLogic.CMD_LOGIN * 1000 + MessageLogic.SCMD_HALL_LOGIN)
            {
                HallLogin(msg);
                return;
            }
            if (key == MessageLogic.CMD_LOGIN * 1000 + MessageLogic.SCMD_GAME_LOGIN)
            {
                GameLogin(msg);
                return;
            }
            if (account == null)
                return;
            switch (key)
            {
                case 2011:
                    Room(msg);
                    break;
                case 2030:
                    Relief();
                    break;
                case 2000 + MessageLogic.SCMD_BUY:
                    Buy(msg);
                    break;
                case 2074:
                    UseItem(msg);
                    break;
                case 3001:
                    Table(msg);
                    break;
                case 3007:
                    Profile(msg);
                    break;
                case 3010:
                    Chat(msg);
                    break;
            }
        }

        void HallLogin(CDSMessageData msg)
        {
            msg.ReadInt32();
            string userid = MessageLogic.ReadString(msg);
            string pwd = MessageLogic.ReadString(msg);
            string nick = MessageLogic.ReadString(msg);
            int sp = msg.ReadInt32();
            msg.ReadInt32();
            bool kick = msg.ReadByte() == 1;

            ServerAccount a;
            if (!TcpServer.Accounts.TryGetValue(userid, out a))
                a = TcpServer.Register(userid, pwd, nick, sp);

            CDSMessageData reply = NewMsg(MessageLogic.CMD_LOGIN, MessageLogic.SCMD_HALL_LOGIN);
            if (a.Pwd != pwd)
            {
                reply.WriteDate((int)LoginRet.NotChangeHall);
                MessageLogic.WriteString(reply, "密码错误");
                Send(reply);
                return;
            }
            TcpSession other = a.Session;
            if (other != null && other != this && other.Alive())
            {
                if (!kick)
                {
                    reply.WriteDate((int)LoginRet.UserState);
                    MessageLogic.WriteString(reply, "账号已在别处登录");
                    Send(reply);
                    return;
                }
                // The other session is told (2_2) and closed; its seat stays with the account.
                other.account = null;
                other.Send(NewMsg(2, 2));
                other.Close();
            }
            a.Session = this;
            account = a;
            reply.WriteDate((int)LoginRet.SUCCESS);
            MessageLogic.WriteString(reply, string.Empty);
            reply.WriteDate(a.Uid);
            MessageLogic.WriteString(reply, a.Nick);
            reply.WriteDate(a.Sp);
            reply.WriteDate(TcpServer.Now());
            Send(reply);
        }

        void GameLogin(CDSMessageData msg)
        {
            CDSMessageData reply = NewMsg(MessageLogic.CMD_LOGIN, MessageLogic.SCMD_GAME_LOGIN);
            if (account == null)
            {
                reply.WriteDate((int)LoginRet.NotChangeHall);
                Send(reply);
                return;
            }
            ServerAccount a = account;
            reply.WriteDate((int)LoginRet.SUCCESS);
            WritePlayer(reply, a);
            Send(reply);
            Send(ItemsMsg(a));
            Send(TasksMsg(a));
            // Still seated (the session that held the seat was kicked): the table, then reconnect to it.
            if (a.Desk != null)
            {
                Send(RoomReply(1, (int)BeginOper.Begin, a.Desk, string.Empty));
                Send(DeskMsg(1, a.Desk, string.Empty));
                foreach (ServerAccount o in a.Desk.Seats)
                {
                    if (o != null && o != a)
                        Send(SeatMsg(o));
                }
                Send(NewMsg(2, 99));
                a.Desk.Resume(a);
            }
        }

        /// <summary>
        /// A player's data as MessageLogic.ReadPlayer reads it.
        /// </summary>
        static void WritePlayer(CDSMessageData msg, ServerAccount a)
        {
            msg.WriteDate(a.Uid);
            MessageLogic.WriteString(msg, a.Nick);
            msg.WriteDate(a.Sp);
            msg.WriteDate(a.Site);
            msg.WriteDate(a.Usex);
            foreach (long c in a.Coins)
                msg.WriteDate(c);
            msg.WriteDate(a.VipPoints);
            msg.WriteDate(a.LoginDay);
            msg.WriteDate(a.KingHuKG);
            msg.WriteDate(0);
            msg.WriteDate(a.Desk != null ? (byte)1 : (byte)0);
            MessageLogic.WriteString(msg, a.Newhead);
            MessageLogic.WriteString(msg, a.Head);
            MessageLogic.WriteString(msg, a.Autograph);
        }

        /// <summary>
        /// 3_2: a player seated at the desk.
        /// </summary>
        public static CDSMessageData SeatMsg(ServerAccount a)
        {
            CDSMessageData msg = NewMsg(3, MessageLogic.SCMD_SEAT);
            WritePlayer(msg, a);
            return msg;
        }

        CDSMessageData RoomReply(int ret, int opt, ServerDesk desk, string desc)
        {
            CDSMessageData reply = NewMsg(2, 11);
            reply.WriteDate(ret);
            reply.WriteDate(opt);
            reply.WriteDate(desk != null ? desk.RoomIndex : -1);
            reply.WriteDate(account.Site);
            MessageLogic.WriteString(reply, desc);
            return reply;
        }

        void Room(CDSMessageData msg)
        {
            byte oper = msg.ReadByte();
            int roomIndex = msg.ReadInt32();
            msg.ReadInt32();
            msg.ReadByte();
            msg.ReadByte();
            msg.ReadInt32();
            byte dijingBeiLv = msg.ReadByte();
            int pwd = msg.ReadInt32();

            if (oper == (byte)BeginOper.Leave)
            {
                TcpServer.Leave(account);
                Send(RoomReply(1, oper, null, string.Empty));
                return;
            }
            ServerDesk desk = TcpServer.Sit(account, roomIndex, dijingBeiLv, pwd);
            if (desk == null)
            {
                Send(DeskMsg(100, null, "包房不存在或已满"));
                Send(RoomReply(0, oper, null, "包房不存在或已满"));
                return;
            }
            Send(RoomReply(1, oper, desk, string.Empty));
            Send(DeskMsg(1, desk, string.Empty));
            desk.Seated(account);
        }

        /// <summary>
        /// 3_1 at the table: ready for the next hand, or a move in the hand (ServerHand.Player).
        /// </summary>
        void Table(CDSMessageData msg)
        {
            byte state = msg.ReadByte();
            int p2 = msg.ReadInt32();
            ServerDesk desk = account.Desk;
            if (desk == null)
                return;
            if (state == (byte)PlayerCommState.csReady)
            {
                account.Ready = true;
                desk.Schedule(ServerDesk.NextHandWait);
            }
            else if (desk.Hand != null)
            {
                desk.Hand.Player(account.Site, state, p2);
            }
        }

        static CDSMessageData DeskMsg(int type, ServerDesk desk, string desc)
        {
            CDSMessageData msg = NewMsg(2, MessageLogic.SCMD_DESK);
            msg.WriteDate(type);
            msg.WriteDate(desk != null ? desk.Pwd : 0);
            msg.WriteDate(desk != null ? desk.Owner : 0);
            msg.WriteDate(desk != null ? (int)desk.Dijin() : 0);
            MessageLogic.WriteString(msg, desc);
            return msg;
        }

        /// <summary>
        /// 低保: under 1000 coins, 2000 coins, three times.
        /// </summary>
        void Relief()
        {
            CDSMessageData reply = NewMsg(2, 30);
            reply.WriteDate((byte)1);
            if (account.ReliefCount >= 3)
            {
                reply.WriteDate((byte)2);
                reply.WriteDate(0L);
            }
            else if (account.Coins[0] >= 1000)
            {
                reply.WriteDate((byte)1);
                reply.WriteDate(0L);
            }
            else
            {
                account.ReliefCount++;
                account.Coins[0] += 2000;
                reply.WriteDate((byte)0);
                reply.WriteDate(2000L);
            }
            Send(reply);
        }

        /// <summary>
        /// 2_70: a shop row (Shop.xml) bought count times. Too few coins of its CoinType refuse it; else
        /// CoinVal × count of them is taken and count of its item added to the account's items.
        /// </summary>
        void Buy(CDSMessageData msg)
        {
            int itemid = msg.ReadInt32();
            int count = msg.ReadInt32();
            ShopItem item = GameConfig.ShopList.Find(s => s.Itemid == itemid);
            long price = (long)item.CoinVal * count;
            string coin = ConstString.CoinName[item.CoinType];
            int ret = 0;
            string desc = coin + "不足";
            if (account.Coins[item.CoinType] >= price)
            {
                ret = 1;
                account.Coins[item.CoinType] -= price;
                AddItem(account.Items, item.Srcid, count);
                desc = "花费" + price + coin;
            }
            CDSMessageData reply = NewMsg(2, MessageLogic.SCMD_BUY);
            reply.WriteDate(ret);
            reply.WriteDate(itemid);
            reply.WriteDate(count);
            reply.WriteDate(item.CoinType);
            reply.WriteDate((int)price);
            MessageLogic.WriteString(reply, desc);
            Send(reply);
            if (ret == 1)
                Send(ItemsMsg(account));
        }

        static void AddItem(Dictionary<int, int> items, int itemid, int num)
        {
            int have;
            items.TryGetValue(itemid, out have);
            if (have + num > 0)
                items[itemid] = have + num;
            else
                items.Remove(itemid);
        }

        /// <summary>
        /// 2_71: the account's items and received gifts.
        /// </summary>
        static CDSMessageData ItemsMsg(ServerAccount a)
        {
            CDSMessageData msg = NewMsg(2, MessageLogic.SCMD_ITEMS);
            WriteItems(msg, a.Items);
            WriteItems(msg, a.RevItems);
            return msg;
        }

        /// <summary>
        /// 2_75: the account's task states.
        /// </summary>
        static CDSMessageData TasksMsg(ServerAccount a)
        {
            CDSMessageData msg = NewMsg(2, MessageLogic.SCMD_TASKS);
            WriteItems(msg, a.Tasks);
            return msg;
        }

        static void WriteItems(CDSMessageData msg, Dictionary<int, int> items)
        {
            msg.WriteDate(items.Count);
            foreach (KeyValuePair<int, int> kv in items)
            {
                msg.WriteDate(kv.Key);
                msg.WriteDate(kv.Value);
            }
        }

        /// <summary>
        /// 2_74: one of the user's items used. Without it, or with the target offline (not the stand-in's
        /// own player), the user gets ret 0. The horn (item 1) passes its text to every logged-in player
        /// (2_72). Any other item is used on the target: a flower adds to its charm (coin 3), an egg takes
        /// from it; it is counted in the target's received gifts, user and target see its effect (2_73),
        /// and the target gets ret 2 with a line to show. The user gets ret 1; each changed account its
        /// items (2_71). The stand-in's player has no session to be told.
        /// </summary>
        void UseItem(CDSMessageData msg)
        {
            int itemid = msg.ReadInt32();
            int num = msg.ReadInt32();
            int usetype = msg.ReadInt32();
            int targetUid = msg.ReadInt32();
            msg.ReadByte();
            string text = MessageLogic.ReadString(msg);
            string name = GameConfig.SrcItemList.GetSrcItemById(itemid).SrcName;
            ServerAccount target = TcpServer.FindByUid(targetUid);
            int have;
            account.Items.TryGetValue(itemid, out have);
            if (have < num)
            {
                Send(ItemMsg(0, itemid, num, usetype, targetUid, "您没有" + name));
                return;
            }
            if (itemid != 1 && (target == null || (target.Session == null && !target.Bot)))
            {
                Send(ItemMsg(0, itemid, num, usetype, targetUid, "玩家不在线"));
                return;
            }
            AddItem(account.Items, itemid, -num);
            if (itemid == 1)
            {
                CDSMessageData laba = NewMsg(2, MessageLogic.SCMD_LABA);
                MessageLogic.WriteString(laba, account.Nick);
                MessageLogic.WriteString(laba, text);
                foreach (ServerAccount a in TcpServer.Accounts.Values)
                {
                    if (a.Session != null)
                        a.Session.Send(laba);
                }
            }
            else
            {
                if (itemid == 4)
                    target.MuteUntil = TcpServer.Now() + MuteSeconds;
                long charm = target.Coins[3];
                if (itemid == 5)
                    target.Coins[3] += num;
                else if (itemid == 6)
                    target.Coins[3] = Math.Max(0, charm - num);
                AddItem(target.RevItems, itemid, num);
                CDSMessageData eff = NewMsg(2, MessageLogic.SCMD_ITEM_EFF);
                eff.WriteDate(itemid);
                eff.WriteDate((int)account.Site);
                eff.WriteDate((int)target.Site);
                eff.WriteDate((int)(target.Coins[3] - charm));
                Send(eff);
                if (target != account && target.Session != null)
                {
                    target.Session.Send(ItemMsg(2, itemid, num, usetype, targetUid, account.Nick + "对你使用了" + name));
                    target.Session.Send(eff);
                    target.Session.Send(ItemsMsg(target));
                }
            }
            Send(ItemMsg(1, itemid, num, usetype, targetUid, string.Empty));
            Send(ItemsMsg(account));
        }

        static CDSMessageData ItemMsg(int ret, int itemid, int num, int usetype, int target, string desc)
        {
            CDSMessageData msg = NewMsg(2, 74);
            msg.WriteDate(ret);
            msg.WriteDate(itemid);
            msg.WriteDate(num);
            msg.WriteDate(usetype);
            msg.WriteDate(target);
            MessageLogic.WriteString(msg, desc);
            return msg;
        }

        void Profile(CDSMessageData msg)
        {
            msg.ReadInt32();
            int uid = msg.ReadInt32();
            Send(ProfileMsg(uid, TcpServer.FindByUid(uid)));
        }

        /// <summary>
        /// 3_7: the profile of uid (a null account: ret 0 and empty values).
        /// </summary>
        public static CDSMessageData ProfileMsg(int uid, ServerAccount a)
        {
            CDSMessageData reply = NewMsg(3, 7);
            reply.WriteDate(a != null ? 1 : 0);
            reply.WriteDate(uid);
            reply.WriteDate(a != null ? a.Coins[0] : 0L);
            reply.WriteDate(a != null ? a.Coins[3] : 0L);
            reply.WriteDate(a != null ? a.Coins[6] : 0L);
            reply.WriteDate(a != null ? a.MeiliLevel : 0);
            reply.WriteDate(a != null ? a.WinNum : 0);
            reply.WriteDate(a != null ? a.LoseNum : 0);
            MessageLogic.WriteString(reply, a != null ? a.Autograph : string.Empty);
            MessageLogic.WriteString(reply, a != null ? a.Newhead : string.Empty);
            WriteItems(reply, a != null ? a.RevItems : new Dictionary<int, int>());
            return reply;
        }

        /// <summary>
        /// Desk chat: to everyone at the desk, the sender included, with the sender's seat; a muted
        /// sender's (禁言卡) goes nowhere.
        /// </summary>
        void Chat(CDSMessageData msg)
        {
            byte type = msg.ReadByte();
            byte type2 = msg.ReadByte();
            msg.ReadByte();
            msg.ReadInt32();
            string text = MessageLogic.ReadString(msg);
            if (account.Desk == null || account.MuteUntil > TcpServer.Now())
                return;
            CDSMessageData chat = NewMsg(3, MessageLogic.SCMD_CHAT);
            chat.WriteDate((int)type);
            chat.WriteDate((int)type2);
            chat.WriteDate((int)account.Site);
            chat.WriteDate(0);
            MessageLogic.WriteString(chat, text);
            TcpServer.SendDesk(account.Desk, null, chat);
        }
    }
}
