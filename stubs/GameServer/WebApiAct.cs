// The server stand-in's answers to ApiWWW (POST api/{com}/{task}): treasure boxes, sharing, the
// ticket exchange and pay orders. Every reply is {status:int, msg:string, data:{...}}; a request
// whose chk does not match gets status 1.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using LitJson;

namespace GameServer
{
    public static partial class WebApi
    {
        static string Api(string com, string task, NameValueCollection f, string root)
        {
            string chk = Md5(com + task + Str(f, "mach") + Str(f, "gid") + Str(f, "pid") + Str(f, "tnow"));
            if (Str(f, "chk") != chk)
            {
                return Reply(1, "校验失败", null);
            }
            int uid = Int(f, "uid");
            switch (com + "/" + task)
            {
                case "BaoXiang/getBoxInfo": return Reply(0, string.Empty, List(BoxList()));
                case "BaoXiang/getJdConf": return Reply(0, string.Empty, List(JdConfList()));
                case "BaoXiang/getUserJd": return UserJd(uid, Int(f, "boxid"));
                case "BaoXiang/getBoxPrize": return BoxPrize(uid, Int(f, "boxid"));
                case "BaoXiang/getReward": return Reward(uid, Int(f, "boxid"));
                case "BaoXiang/refresh": return Refresh(uid, Int(f, "boxid"));
                case "Share/init": return ShareInit(uid, root);
                case "Share/getPrize": return SharePrize(uid);
                case "Act/ticketExchangeInit": return TicketInit(uid, Int(f, "req_type"), root);
                case "Act/ticketExchange": return TicketExchange(uid, Int(f, "req_type"), Int(f, "req_id"));
                case "Act/ticketExchangeContact": return TicketContact(uid, f);
                case "Pay/getOrder": return Order(uid, f);
            }
            return Reply(1, "未知请求", null);
        }

        static string Reply(int status, string msg, JsonData data)
        {
            JsonData d = new JsonData();
            d["status"] = status;
            d["msg"] = msg;
            if (data != null)
            {
                d["data"] = data;
            }
            return d.ToJson();
        }

        static JsonData List(JsonData list)
        {
            JsonData d = new JsonData();
            d["list"] = list;
            return d;
        }

        static JsonData Obj(params object[] kv)
        {
            JsonData d = new JsonData();
            d.SetJsonType(JsonType.Object);
            for (int i = 0; i < kv.Length; i += 2)
            {
                object v = kv[i + 1];
                d[(string)kv[i]] = v is JsonData ? (JsonData)v : v is string ? new JsonData((string)v) : new JsonData((int)v);
            }
            return d;
        }

        static JsonData Array()
        {
            JsonData d = new JsonData();
            d.SetJsonType(JsonType.Array);
            return d;
        }

        // ---- treasure boxes: one per room (roomid 0..4), progress rows of group 1 ----
        static int[] jdNeed = { 3, 5, 10 };
        static int[,] boxPool = { { 1000, 1 }, { 1000, 2 }, { 1000, 5 }, { 1001, 1 }, { 1001, 2 }, { 1001, 5 } };

        class BoxState
        {
            public int Val;
            public int Num1 = 1;
            public int Num2 = 3;
            public int Time;
            public List<int> Prizes = new List<int>();
        }

        static Dictionary<string, BoxState> boxes = new Dictionary<string, BoxState>();
        static Random rnd = new Random();

        static JsonData BoxList()
        {
            JsonData list = Array();
            for (int room = 0; room < 5; room++)
            {
                list.Add(Obj("id", room + 1, "name", "宝箱" + (room + 1), "type", room == 0 ? 1 : 2, "count", 1, "reset", 1,
                    "retime", 0, "stime", 0, "etime", 0, "state", 1, "group1", 1, "group2", 1, "group3", 1,
                    "icon", "baoxiang", "roomid", room));
            }
            return list;
        }

        static JsonData JdConfList()
        {
            JsonData list = Array();
            for (int i = 0; i < jdNeed.Length; i++)
            {
                list.Add(Obj("id", i + 1, "group", 1, "val1", jdNeed[i], "val2", 0));
            }
            return list;
        }

        static BoxState Box(int uid, int boxid)
        {
            BoxState b;
            if (!boxes.TryGetValue(uid + "_" + boxid, out b))
            {
                b = new BoxState();
                Draw(b);
                boxes[uid + "_" + boxid] = b;
            }
            return b;
        }

        // Three different prizes of the pool.
        static void Draw(BoxState b)
        {
            b.Prizes.Clear();
            while (b.Prizes.Count < 3)
            {
                int p = rnd.Next(boxPool.GetLength(0));
                if (!b.Prizes.Contains(p))
                {
                    b.Prizes.Add(p);
                }
            }
        }

        /// <summary>
        /// A finished round in a room adds one to the progress of that room's box (for the TCP part).
        /// </summary>
        public static void AddBoxProgress(int uid, int roomid)
        {
            lock (sync)
            {
                Box(uid, roomid + 1).Val++;
            }
        }

        static JsonData Jd(int uid, int boxid, BoxState b)
        {
            int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            return Obj("uid", uid, "boxid", boxid, "val", b.Val, "num1", b.Num1, "num2", b.Num2, "time", b.Time,
                "vtime", now - now % 86400 + 86400, "id", boxid);
        }

        static JsonData Prize(int boxid, int p)
        {
            return Obj("id", p + 1, "group", 1, "item", boxPool[p, 0], "val", boxPool[p, 1], "gtype", 1, "boxtype", boxid == 1 ? 1 : 2);
        }

        static JsonData PrizeData(int boxid, BoxState b)
        {
            JsonData list = Array();
            foreach (int p in b.Prizes)
            {
                list.Add(Prize(boxid, p));
            }
            JsonData d = List(list);
            d["cost"] = Obj("item", 1000, "val", 1);
            return d;
        }

        static bool IsBox(int boxid)
        {
            return boxid >= 1 && boxid <= 5;
        }

        static string UserJd(int uid, int boxid)
        {
            if (!IsBox(boxid)) return Reply(1, "宝箱不存在", null);
            JsonData d = new JsonData();
            d["jd"] = Jd(uid, boxid, Box(uid, boxid));
            return Reply(0, string.Empty, d);
        }

        static string BoxPrize(int uid, int boxid)
        {
            if (!IsBox(boxid)) return Reply(1, "宝箱不存在", null);
            return Reply(0, string.Empty, PrizeData(boxid, Box(uid, boxid)));
        }

        // Opens the box when the round target is reached: one prize of the draw, the next row.
        static string Reward(int uid, int boxid)
        {
            if (!IsBox(boxid)) return Reply(1, "宝箱不存在", null);
            BoxState b = Box(uid, boxid);
            if (b.Num1 == 0) return Reply(1, "今日宝箱领取次数已达上限", null);
            int need = jdNeed[b.Num1 - 1];
            if (b.Val < need) return Reply(1, "宝箱进度未完成", null);
            int p = b.Prizes[rnd.Next(b.Prizes.Count)];
            Give(uid, boxPool[p, 0], boxPool[p, 1]);
            b.Val -= need;
            b.Num1 = b.Num1 < jdNeed.Length ? b.Num1 + 1 : 0;
            JsonData d = new JsonData();
            d["list"] = Prize(boxid, p);
            d["jd"] = Jd(uid, boxid, b);
            Draw(b);
            return Reply(0, string.Empty, d);
        }

        static string Refresh(int uid, int boxid)
        {
            if (!IsBox(boxid)) return Reply(1, "宝箱不存在", null);
            BoxState b = Box(uid, boxid);
            if (b.Num2 <= 0) return Reply(1, "今日刷新次数已用完", null);
            if (!Take(uid, 1000, 1)) return Reply(1, "刷新所需道具不足", null);
            b.Num2--;
            b.Time = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            Draw(b);
            return Reply(0, string.Empty, PrizeData(boxid, b));
        }

        static void Give(int uid, int item, int n)
        {
            Dictionary<int, int> items = User(uid).Items;
            int have;
            items.TryGetValue(item, out have);
            items[item] = have + n;
        }

        static bool Take(int uid, int item, int n)
        {
            Dictionary<int, int> items = User(uid).Items;
            int have;
            items.TryGetValue(item, out have);
            if (have < n) return false;
            items[item] = have - n;
            return true;
        }

        static int Has(int uid, int item)
        {
            int have;
            User(uid).Items.TryGetValue(item, out have);
            return have;
        }

        // ---- sharing: the prize once (state 2 = taken) ----
        static Dictionary<int, int> shares = new Dictionary<int, int>();

        static JsonData SharePrizes()
        {
            JsonData list = Array();
            list.Add(Obj("id", 1000, "num", 2));
            return list;
        }

        static string ShareInit(int uid, string root)
        {
            int state;
            shares.TryGetValue(uid, out state);
            JsonData d = new JsonData();
            d["state"] = state;
            d["prize"] = SharePrizes();
            d["info"] = Obj("text", "一起来打麻将吧", "title", "麻将大厅", "url", root);
            return Reply(0, string.Empty, d);
        }

        static string SharePrize(int uid)
        {
            int state;
            shares.TryGetValue(uid, out state);
            if (state == 2) return Reply(1, "分享奖励已领取", null);
            shares[uid] = 2;
            Give(uid, 1000, 2);
            JsonData d = new JsonData();
            d["prize"] = SharePrizes();
            return Reply(0, "分享奖励领取成功", d);
        }

        // ---- the ticket exchange: type 2 pays with item 1000, type 3 (goods, sent by post) with 1001;
        // item 0 is coins, credited to the account, the others are sent outside the game ----
        class Ticket
        {
            public int Id, Type, Item, Val, ExItem, ExVal, Left, Total, UserMax;
            public string Name, Info;
        }

        static List<Ticket> tickets = new List<Ticket>
        {
            new Ticket { Id = 1, Type = 2, Item = 0, Val = 10000, ExItem = 1000, ExVal = 10, Left = 100, Total = 100, UserMax = 5, Name = "一万金币", Info = "兑换一万金币" },
            new Ticket { Id = 2, Type = 2, Item = 4, Val = 10, ExItem = 1000, ExVal = 30, Left = 50, Total = 50, UserMax = 1, Name = "十元话费", Info = "兑换十元话费，充入联系手机号" },
            new Ticket { Id = 3, Type = 3, Item = 5, Val = 1, ExItem = 1001, ExVal = 15, Left = 10, Total = 10, UserMax = 1, Name = "麻将礼盒", Info = "兑换实物礼盒，寄往联系地址" },
        };

        static Dictionary<string, int> ticketUsed = new Dictionary<string, int>();
        static Dictionary<int, JsonData> contacts = new Dictionary<int, JsonData>();

        static int UserLeft(int uid, Ticket t)
        {
            int used;
            ticketUsed.TryGetValue(uid + "_" + t.Id + "_" + DateTime.Now.ToString("yyyyMMdd"), out used);
            return t.UserMax - used;
        }

        static string TicketInit(int uid, int type, string root)
        {
            JsonData list = Array();
            foreach (Ticket t in tickets)
            {
                if (t.Type != type) continue;
                list.Add(Obj("autoid", t.Id, "type", t.Type, "item", t.Item, "val", t.Val, "ex_item", t.ExItem, "ex_val", t.ExVal,
                    "my_val", Has(uid, t.ExItem), "g_left", t.Left, "g_val", t.Total, "u_left", UserLeft(uid, t), "u_val", t.UserMax,
                    "u_type", 1, "u_time", DateTime.Now.ToString("yyyy-MM-dd"), "g_type", 0, "g_time", string.Empty,
                    "name", t.Name, "info", t.Info, "pic", root + "img/ticket_" + t.Id + ".png"));
            }
            JsonData d = List(list);
            d["item_val"] = Has(uid, type == 2 ? 1000 : 1001);
            JsonData c;
            d["contact"] = contacts.TryGetValue(uid, out c) ? c : null;
            return Reply(0, string.Empty, d);
        }

        static string TicketExchange(int uid, int type, int id)
        {
            Ticket t = tickets.Find(x => x.Id == id && x.Type == type);
            if (t == null) return Reply(1, "兑换物品不存在", null);
            ServerAccount a = TcpServer.FindByUid(uid);
            if (t.Item == 0 && a == null) return Reply(1, "用户不存在", null);
            JsonData c;
            contacts.TryGetValue(uid, out c);
            if (c == null || (string)c["tel"] == string.Empty || (t.Type == 3 && ((string)c["name"] == string.Empty || (string)c["address"] == string.Empty)))
            {
                return Reply(1, "请先填写联系方式", null);
            }
            if (t.Left <= 0) return Reply(1, "该物品已兑完", null);
            if (UserLeft(uid, t) <= 0) return Reply(1, "今日兑换次数已用完", null);
            if (!Take(uid, t.ExItem, t.ExVal)) return Reply(1, "兑换所需数量不足", null);
            t.Left--;
            string key = uid + "_" + t.Id + "_" + DateTime.Now.ToString("yyyyMMdd");
            int used;
            ticketUsed.TryGetValue(key, out used);
            ticketUsed[key] = used + 1;
            if (t.Item == 0)
            {
                TcpServer.Credit(a, 0, t.Val);
            }
            string msg = "兑换成功";
            return Reply(0, msg, Obj("req_id", t.Id, "req_type", t.Type, "my_val", Has(uid, t.ExItem), "ex_item", t.ExItem,
                "g_left", t.Left, "g_val", t.Total, "u_left", UserLeft(uid, t), "u_val", t.UserMax, "msg", msg));
        }

        static string TicketContact(int uid, NameValueCollection f)
        {
            string tel = Str(f, "req_tel").Trim();
            if (tel.Length == 0) return Reply(1, "手机号不能为空", null);
            if (Int(f, "req_type") == 3 && (Str(f, "req_name").Trim().Length == 0 || Str(f, "req_address").Trim().Length == 0))
            {
                return Reply(1, "姓名和地址不能为空", null);
            }
            JsonData c = Obj("uid", uid, "tel", tel, "name", Str(f, "req_name").Trim(), "address", Str(f, "req_address").Trim());
            contacts[uid] = c;
            JsonData d = new JsonData();
            d["contact"] = c;
            return Reply(0, string.Empty, d);
        }

        // ---- pay orders (the billing stand-in never pays them) ----
        static List<string> orders = new List<string>();

        static string Order(int uid, NameValueCollection f)
        {
            if (Int(f, "money") <= 0) return Reply(1, "充值金额无效", null);
            string order = uid + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + (orders.Count + 1);
            orders.Add(order);
            return Reply(0, string.Empty, Obj("order", order, "sp_conf", Str(f, "paySp") + "_" + Str(f, "paySpSub")));
        }
    }
}
