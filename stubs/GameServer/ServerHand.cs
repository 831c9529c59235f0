// Stand-in for a hand at a two-seat desk. The stand-in deals and plays the tiles itself and sends
// the players only what the client's table shows: dealing finished (2_12), the multipliers (3_4),
// the missing suits (3_5), a player's countdown (3_12), the kongs (3_13) and the settlement (3_14).
// Its own player deals, with four of a kind in hand: it kongs four in hand, claims a kong on a
// discard when it holds three, and discards its missing suit first, then its loneliest tile. A
// player's turn waits for the client's lapse (3_1), or lapses here Margin after its countdown, and is
// then played for it: the drawn tile discarded, a kong let pass. After DrawsPerSeat draws each the
// hand ends: each kong wins the desk's stake times its multiplier from the other seat, times both
// seats' doubling, at most what that seat holds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public class ServerHand
    {
        // The stand-in's pace between its moves, ms.
        public const int Step = 100;
        const int DoublingWait = 10000;
        const int TurnSeconds = 5;
        const int ChoiceSeconds = 3;
        const int Margin = 3000;
        const int DrawsPerSeat = 4;

        // What Tick does next.
        const int Doubling = 0, Que = 1, Draw = 2, Play = 3, Claim = 4;

        static Random random = new Random();
        ServerDesk desk;
        RoomType room;
        List<byte> wall = new List<byte>();
        List<byte>[] hands = { new List<byte>(), new List<byte>() };
        // Each seat's kongs as the score panel shows them (100: face down).
        List<byte>[] melds = { new List<byte>(), new List<byte>() };
        // 缺门: the suit (the value's tens) each seat holds least of.
        int[] queSuit = new int[2];
        public int[] Bei = new int[2];
        // Kong points won per seat.
        public int[] Gang = new int[2];
        List<SuanfenRet.FanItem> items = new List<SuanfenRet.FanItem>();
        int step = Doubling;
        int turn;
        int draws = DrawsPerSeat * 2;
        byte discard;
        // The seat whose countdown runs, -1 for none.
        int waiting = -1;
        long due;
        long now;

        /// <summary>
        /// Deals: 13 tiles a seat from a shuffled wall of three suits, and tells the desk.
        /// </summary>
        public ServerHand(ServerDesk desk, RoomType room)
        {
            this.desk = desk;
            this.room = room;
            now = Environment.TickCount64;
            for (int suit = 1; suit <= 3; suit++)
            {
                for (int v = 1; v <= 9; v++)
                    wall.AddRange(Enumerable.Repeat((byte)(suit * 10 + v), 4));
            }
            wall = wall.OrderBy(t => random.Next()).ToList();
            turn = Math.Max(0, Array.FindIndex(desk.Seats, a => a.Bot));
            byte four = wall[0];
            wall.RemoveAll(t => t == four);
            wall.InsertRange(0, Enumerable.Repeat(four, 4));
            hands[turn].AddRange(wall.GetRange(0, 13));
            hands[1 - turn].AddRange(wall.GetRange(13, 13));
            wall.RemoveRange(0, 26);
            for (int s = 0; s < 2; s++)
            {
                List<byte> h = hands[s];
                queSuit[s] = Enumerable.Range(1, 3).OrderBy(suit => h.Count(t => t / 10 == suit)).First();
                // The stand-in doubles with a kong in hand.
                if (desk.Seats[s].Bot)
                    Bei[s] = Four(h) != 0 ? 2 : 1;
            }

            // A first hand earns achievement 3's prize, at the level Achieve.xml gives for no
            // progress yet (as the client reads it).
            AchieveType ach = AchieveConfig.GetAchieveType(new achieve() { id = 3 });
            foreach (ServerAccount a in desk.Seats)
            {
                if (!a.FirstGameDone && a.Session != null)
                {
                    a.FirstGameDone = true;
                    CDSMessageData prize = TcpSession.NewMsg(2, 50);
                    prize.WriteDate(3);
                    prize.WriteDate(1);
                    prize.WriteDate(ach.PrizeType);
                    prize.WriteDate((long)ach.PrizeVal);
                    a.Session.Send(prize);
                    TcpServer.Credit(a, ach.PrizeType, ach.PrizeVal);
                }
            }
            CDSMessageData state = TcpSession.NewMsg(2, MessageLogic.SCMD_GAME_STATE);
            state.WriteDate((int)GameState.GS_DISPATCH_FINISH);
            TcpServer.SendDesk(desk, null, state);
            due = now + DoublingWait;
        }

        public int ShownBei(int site)
        {
            return step > Doubling ? Bei[site] : 0;
        }

        public byte ShownQue(int site)
        {
            return step > Que ? (byte)(queSuit[site] % 3 + 1) : (byte)0;
        }

        /// <summary>
        /// A player's 3_1: its doubling choice, or its countdown's lapse.
        /// </summary>
        public void Player(int site, byte state, int p2)
        {
            if (state == (byte)PlayerCommState.csJiabei && step == Doubling && Bei[site] == 0)
            {
                Bei[site] = p2 > 1 ? 2 : 1;
                if (Bei[1 - site] > 0)
                    due = 0;
            }
            else if (state == (byte)PlayerCommState.csTimeout && waiting == site)
            {
                due = 0;
            }
        }

        public void Tick(long now)
        {
            if (now < due)
                return;
            this.now = now;
            switch (step)
            {
                case Doubling:
                    for (int s = 0; s < 2; s++)
                    {
                        if (Bei[s] == 0)
                            Bei[s] = 1;
                    }
                    Next(Que);
                    SendAll(MessageLogic.SCMD_BEI, m => { m.WriteDate(Bei[0]); m.WriteDate(Bei[1]); });
                    break;
                case Que:
                    Next(Draw);
                    SendAll(MessageLogic.SCMD_QUE, m => { m.WriteDate(ShownQue(0)); m.WriteDate(ShownQue(1)); });
                    break;
                case Draw:
                    if (draws-- == 0)
                    {
                        End();
                        return;
                    }
                    hands[turn].Add(Take());
                    Wait(Play);
                    break;
                case Play:
                    PlayTurn();
                    break;
                case Claim:
                    if (desk.Seats[turn].Bot)
                    {
                        hands[turn].RemoveAll(t => t == discard);
                        melds[turn].AddRange(Enumerable.Repeat(discard, 4));
                        Kong(turn, PaiOper.OPER_MGANG, (byte)((1 - turn) << 4 | 1));
                    }
                    Next(Draw);
                    break;
            }
        }

        void PlayTurn()
        {
            List<byte> h = hands[turn];
            bool own = desk.Seats[turn].Bot;
            byte t = own ? Four(h) : (byte)0;
            if (t != 0)
            {
                // 暗杠, a tile from the wall, and the turn goes on.
                h.RemoveAll(x => x == t);
                melds[turn].AddRange(new byte[] { 100, 100, 100, t });
                Kong(turn, PaiOper.OPER_AGANG, 2);
                h.Add(Take());
                Next(Play);
                return;
            }
            int suit = queSuit[turn];
            t = own ? h.OrderBy(x => x / 10 == suit ? -1 : 3 * h.Count(y => y == x) + h.Count(y => y == x - 1 || y == x + 1)).First() : h[h.Count - 1];
            h.Remove(t);
            turn = 1 - turn;
            if (hands[turn].Count(x => x == t) == 3)
            {
                discard = t;
                Wait(Claim);
            }
            else
            {
                Next(Draw);
            }
        }

        static byte Four(List<byte> h)
        {
            return h.FirstOrDefault(t => h.Count(x => x == t) == 4);
        }

        byte Take()
        {
            byte t = wall[0];
            wall.RemoveAt(0);
            return t;
        }

        void Kong(int site, PaiOper oper, byte gangbei)
        {
            Gang[site] += gangbei & 0x0F;
            items.Add(new SuanfenRet.FanItem(oper == PaiOper.OPER_AGANG ? "暗杠" : "明杠", gangbei & 0x0F));
            SendAll(MessageLogic.SCMD_GANG, m => { m.WriteDate((byte)site); m.WriteDate((byte)oper); m.WriteDate(gangbei); });
        }

        void Next(int next)
        {
            step = next;
            waiting = -1;
            due = now + Step;
        }

        /// <summary>
        /// turn's move: the stand-in's after Step, a player's after its countdown.
        /// </summary>
        void Wait(int next)
        {
            Next(next);
            if (!desk.Seats[turn].Bot)
            {
                waiting = turn;
                Prompt(turn);
            }
        }

        /// <summary>
        /// The countdown (3_12) of the player the hand waits on: 1 for a kong on a discard, 2 for a
        /// discard.
        /// </summary>
        public void Prompt(int site)
        {
            if (waiting != site)
                return;
            int seconds = step == Claim ? ChoiceSeconds : TurnSeconds;
            due = Environment.TickCount64 + seconds * 1000 + Margin;
            ServerAccount a = desk.Seats[site];
            if (a.Session == null)
                return;
            CDSMessageData msg = TcpSession.NewMsg(3, MessageLogic.SCMD_OPER);
            msg.WriteDate(step == Claim ? (byte)1 : (byte)2);
            msg.WriteDate(seconds);
            a.Session.Send(msg);
        }

        void SendAll(ushort scmd, Action<CDSMessageData> body)
        {
            CDSMessageData msg = TcpSession.NewMsg(3, scmd);
            body(msg);
            TcpServer.SendDesk(desk, null, msg);
        }

        /// <summary>
        /// The settlement: coins moved between the two accounts, the score panel to both (3_14), a
        /// step of each player's treasure box; the players are then asked to get ready again.
        /// </summary>
        void End()
        {
            long won = (Gang[0] - Gang[1]) * desk.Dijin() * Bei[0] * Bei[1];
            int loser = won > 0 ? 1 : 0;
            long pay = Math.Min(Math.Abs(won), desk.Seats[loser].Coins[0]);
            long[] defen = new long[2];
            defen[loser] = -pay;
            defen[1 - loser] = pay;
            for (int s = 0; s < 2; s++)
            {
                ServerAccount a = desk.Seats[s];
                a.Coins[0] += defen[s];
                if (defen[s] > 0)
                    a.WinNum++;
                else if (defen[s] < 0)
                    a.LoseNum++;
            }
            if (Bei[0] * Bei[1] > 1)
                items.Add(new SuanfenRet.FanItem("加倍", Bei[0] * Bei[1]));

            int winner = 1 - loser;
            CDSMessageData msg = TcpSession.NewMsg(3, MessageLogic.SCMD_SUANFEN);
            msg.WriteDate((byte)winner);
            WriteTiles(msg, hands[winner].OrderBy(t => t), 14);
            WriteTiles(msg, melds[winner], 8);
            WriteTiles(msg, new byte[0], 4);
            msg.WriteDate(items.Count);
            foreach (SuanfenRet.FanItem item in items)
            {
                MessageLogic.WriteString(msg, item.name);
                msg.WriteDate(item.fan);
            }
            for (int s = 0; s < 2; s++)
            {
                MessageLogic.WriteString(msg, desk.Seats[s].Nick);
                MessageLogic.WriteString(msg, (defen[s] > 0 ? "+" : string.Empty) + defen[s]);
                msg.WriteDate((byte)0);
                msg.WriteDate(defen[s]);
                msg.WriteDate(desk.Seats[s].Coins[0]);
            }
            TcpServer.SendDesk(desk, null, msg);
            foreach (ServerAccount a in desk.Seats)
            {
                if (!a.Bot)
                {
                    WebApi.AddBoxProgress(a.Uid, desk.RoomIndex);
                    a.Ready = false;
                }
            }
            desk.Hand = null;
        }

        static void WriteTiles(CDSMessageData msg, IEnumerable<byte> tiles, int slots)
        {
            byte[] data = new byte[slots];
            int i = 0;
            foreach (byte t in tiles)
            {
                if (i < slots)
                    data[i++] = t;
            }
            msg.WriteDate(slots);
            msg.WriteDate(data);
        }
    }
}
