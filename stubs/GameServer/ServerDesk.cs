// Stand-in for the game server's table: two seats in one room, a password for a private desk.
namespace GameServer
{
    public class ServerDesk
    {
        public int Index;
        public int RoomIndex;
        public int RoomId;
        public int Pwd;
        public int Owner;
        public byte DijingBeiLv;
        public ServerAccount[] Seats = new ServerAccount[2];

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
    }
}
