// Stand-in for the game server's table: two seats in one room, a password for a private desk. A
// player alone at a public desk gets the stand-in's own player in the other seat after FillWait (a
// second client sitting down before that takes the seat); a full desk whose players are ready and
// hold the room's minimum is dealt a hand (ServerHand). TcpServer's timer calls Tick.
using System;

namespace GameServer
{
    public class ServerDesk
    {
        public const int FillWait = 1500;
        // After the players are ready again, time to leave before the next hand is dealt.
        public const int NextHandWait = 8000;

        public int RoomIndex;
        public int Pwd;
        public int Owner;
        public byte DijingBeiLv;
        public ServerAccount[] Seats = new ServerAccount[2];
        public ServerHand Hand;
        // When Tick fills the free seat or deals (TickCount64 ms), 0 for nothing to do.
        long due;

        /// <summary>
        /// The stake: the room's base, times the owner's multiplier at a private desk.
        /// </summary>
        public long Dijin()
        {
            return Server.Room(RoomIndex).DiJin * Math.Max(1, (int)DijingBeiLv);
        }

        public int FreeSite()
        {
            for (int i = 0; i < Seats.Length; i++)
            {
                if (Seats[i] == null)
                    return i;
            }
            return -1;
        }

        public bool IsEmpty()
        {
            return Seats[0] == null && Seats[1] == null;
        }

        /// <summary>
        /// a sat down: the seated players are told of each other (3_2), then the desk waits to be
        /// filled or dealt.
        /// </summary>
        public void Seated(ServerAccount a)
        {
            foreach (ServerAccount o in Seats)
            {
                if (o == null || o == a)
                    continue;
                if (a.Session != null)
                    a.Session.Send(TcpSession.SeatMsg(o));
                if (o.Session != null)
                    o.Session.Send(TcpSession.SeatMsg(a));
            }
            Schedule(ServerHand.Step);
        }

        /// <summary>
        /// The next deal, wait ms from now, when the desk is full and ready; or the free seat's fill
        /// when one player sits alone at a public desk.
        /// </summary>
        public void Schedule(int wait)
        {
            bool full = FreeSite() < 0;
            bool go = full ? Array.TrueForAll(Seats, s => s.Ready) : Pwd == 0 && !IsEmpty();
            due = Hand == null && go ? Environment.TickCount64 + (full ? wait : FillWait) : 0;
        }

        public void Tick(long now)
        {
            if (Hand != null)
            {
                Hand.Tick(now);
                return;
            }
            if (due == 0 || now < due)
                return;
            due = 0;
            int free = FreeSite();
            if (free >= 0)
            {
                TcpServer.SitBot(this, free);
                return;
            }
            RoomType room = Server.Room(RoomIndex);
            if (Array.TrueForAll(Seats, s => s.Coins[0] >= room.MinCoin))
                Hand = new ServerHand(this, room);
        }

        /// <summary>
        /// A seated account taken over by a new login: the hand so far (3_6), and the countdown
        /// again if the hand waits on it.
        /// </summary>
        public void Resume(ServerAccount a)
        {
            CDSMessageData msg = TcpSession.NewMsg(3, MessageLogic.SCMD_RESHOW);
            msg.WriteDate(Hand != null ? (byte)1 : (byte)0);
            for (int s = 0; s < Seats.Length; s++)
            {
                msg.WriteDate(Hand != null ? Hand.ShownBei(s) : 0);
                msg.WriteDate(Hand != null ? Hand.ShownQue(s) : (byte)0);
            }
            a.Session.Send(msg);
            if (Hand != null)
                Hand.Prompt(a.Site);
        }
    }
}
