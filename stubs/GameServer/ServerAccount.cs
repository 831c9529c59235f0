// Stand-in for the game server's account record: one registered user of the in-memory store. The
// web part (WebApi) edits its profile and credits its coins.
using System.Collections.Generic;

namespace GameServer
{
    public class ServerAccount
    {
        public int Uid;
        public string Pwd;
        public string Nick;
        public int Sp;
        public int Usex = 1;
        // 金币 0..7, 新用户送 10000 金币, 10 来豆和 500 兑换券
        public long[] Coins = new long[] { 10000, 10, 0, 0, 0, 500, 0, 0 };
        public int VipPoints;
        public int LoginDay = 1;
        public int KingHuKG;
        public int MeiliLevel;
        public int WinNum;
        public int LoseNum;
        public string Autograph = string.Empty;
        // 自带头像的编号, 上传的头像(head/{Newhead})
        public string Head = string.Empty;
        public string Newhead = string.Empty;
        public int ReliefCount;
        // 禁言卡: no desk chat before this time (TcpServer.Now)
        public int MuteUntil;
        public bool FirstGameDone;
        // 物品 id → 数量: 持有的, 收到的礼物
        public Dictionary<int, int> Items = new Dictionary<int, int>();
        public Dictionary<int, int> RevItems = new Dictionary<int, int>();
        // 任务 id → 状态(1 完成, 2 已领奖)
        public Dictionary<int, int> Tasks = new Dictionary<int, int>();

        public TcpSession Session;
        public ServerDesk Desk;
        public byte Site;
        // The stand-in's own player, which fills a lone player's desk (ServerDesk); it is always ready.
        public bool Bot;
        // Ready for the next hand: on sitting down, and after the settlement when the client says so (3_1).
        public bool Ready;
    }
}
