// The web API part of the server stand-in (HTTP: JSON, XML, images, sound files), on
// http://host:port/. Paths:
//   POST api/{com}/{task}       the ApiWWW requests (WebApiAct), signed with chk
//   GET  ads                    the login ad (JsonAdsInfo)
//   GET  img/..., ico/...       any image: a blank PNG
//   POST head/upload, GET head/{name}   the uploaded head image
//   POST voice/upload, GET voice/{name}   a voice clip (LZMA-compressed), told to the desk by 3_11
//   GET  prize/list_{sp}.xml, POST prize/convert, POST prize/userinfo   the prize shop (WebAward)
//   GET  pay/{sp}.xml           the recharge packages
//   POST task, userprize, useredit   the task, prize and profile requests
// The state is kept in memory, built from the requests, per uid; profile edits and coins go to the
// account the TCP part serves (TcpServer), under its lock.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using LitJson;

namespace GameServer
{
    public static partial class WebApi
    {
        // One lock with the TCP part: the web requests read and write its accounts.
        static readonly object sync = TcpServer.Lock;
        static HttpListener listener;

        public static void Start(string host, int port)
        {
            listener = new HttpListener();
            listener.Prefixes.Add("http://" + host + ":" + port + "/");
            listener.Start();
            Thread t = new Thread(Loop);
            t.IsBackground = true;
            t.Start();
        }

        static void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
            }
        }

        static void Serve(HttpListenerContext ctx)
        {
            HttpListenerResponse res = ctx.Response;
            try
            {
                NameValueCollection form = ReadForm(ctx.Request);
                string path = ctx.Request.Url.AbsolutePath.Trim('/');
                string root = "http://" + ctx.Request.Url.Authority + "/";
                byte[] body;
                string type = "text/plain; charset=utf-8";
                lock (sync)
                {
                    body = Route(path, form, root, ref type);
                }
                if (body == null)
                {
                    res.StatusCode = 404;
                    body = new byte[0];
                }
                res.ContentType = type;
                res.ContentLength64 = body.Length;
                res.OutputStream.Write(body, 0, body.Length);
            }
            catch (Exception e)
            {
                Console.WriteLine("WebApi: " + e);
                res.StatusCode = 500;
            }
            res.Close();
        }

        // The query and the url-encoded body together.
        static NameValueCollection ReadForm(HttpListenerRequest req)
        {
            NameValueCollection form = System.Web.HttpUtility.ParseQueryString(req.Url.Query);
            if (req.HasEntityBody)
            {
                using (StreamReader r = new StreamReader(req.InputStream, Encoding.UTF8))
                {
                    form.Add(System.Web.HttpUtility.ParseQueryString(r.ReadToEnd()));
                }
            }
            return form;
        }

        static byte[] Route(string path, NameValueCollection f, string root, ref string type)
        {
            string[] part = path.Split('/');
            switch (part[0])
            {
                case "api":
                    type = "application/json; charset=utf-8";
                    return Text(part.Length == 3 ? Api(part[1], part[2], f, root) : null);
                case "ads":
                    type = "application/json; charset=utf-8";
                    return Text(Ads(f, root));
                case "img":
                case "ico":
                    type = "image/png";
                    return BlankPng;
                case "head":
                    if (part.Length == 2 && part[1] == "upload")
                    {
                        return Text(UploadHead(f));
                    }
                    type = "image/png";
                    byte[] img;
                    return part.Length == 2 && heads.TryGetValue(part[1], out img) ? img : null;
                case "voice":
                    if (part.Length == 2 && part[1] == "upload")
                    {
                        return Text(UploadVoice(f, root));
                    }
                    type = "application/octet-stream";
                    byte[] clip;
                    return part.Length == 2 && clips.TryGetValue(part[1], out clip) ? clip : null;
                case "prize":
                    type = "text/xml; charset=utf-8";
                    return Text(Award(part.Length == 2 ? part[1] : string.Empty, f, root));
                case "pay":
                    type = "text/xml; charset=utf-8";
                    return Text(PayXml());
                case "task":
                    return Text(SetTask(f));
                case "userprize":
                    return Text(GetPrize(f));
                case "useredit":
                    return Text(EditUser(f));
            }
            return null;
        }

        static byte[] Text(string s)
        {
            return s == null ? null : Encoding.UTF8.GetBytes(s);
        }

        static int Int(NameValueCollection f, string key)
        {
            int v;
            int.TryParse(f[key], out v);
            return v;
        }

        static string Str(NameValueCollection f, string key)
        {
            return f[key] ?? string.Empty;
        }

        static string Md5(string s)
        {
            return MessageData.PwdMd5(s);
        }

        static string Result(int result, string desc)
        {
            JsonData d = new JsonData();
            d["result"] = result;
            d["resultdesc"] = desc;
            return d.ToJson();
        }

        // A 1x1 transparent PNG: the art the stand-in serves for every image.
        static readonly byte[] BlankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

        // ---- ads ----
        static string Ads(NameValueCollection f, string root)
        {
            bool ok = Str(f, "arr4") == Md5(Str(f, "arr0") + Str(f, "arr1") + Str(f, "arr2") + Str(f, "arr3"));
            JsonData data = new JsonData();
            data["action_flag"] = "0";
            data["duijiang_flag"] = "0";
            data["img"] = root + "img/ad_" + Str(f, "arr1") + ".png";
            data["url"] = root;
            JsonData d = new JsonData();
            d["status"] = ok ? "0" : "1";
            d["info"] = ok ? string.Empty : "校验失败";
            d["data"] = data;
            return d.ToJson();
        }

        // ---- head images ----
        static Dictionary<string, byte[]> heads = new Dictionary<string, byte[]>();

        static string UploadHead(NameValueCollection f)
        {
            byte[] img;
            try
            {
                img = Convert.FromBase64String(Str(f, "img"));
            }
            catch (FormatException)
            {
                img = new byte[0];
            }
            ServerAccount a = TcpServer.FindByUid(Int(f, "uid"));
            if (a == null || img.Length == 0)
            {
                return Result(1, "头像上传失败");
            }
            string name = a.Uid + "_" + (heads.Count + 1) + ".png";
            heads[name] = img;
            a.Newhead = name;
            JsonData d = JsonMapper.ToObject(Result(0, "头像上传成功"));
            d["filename"] = name;
            return d.ToJson();
        }

        // ---- voice clips: the uploaded bytes, or when none are sent a short silence of raw 16-bit PCM
        // (what RecordSound.byte2AudioClip reads), compressed as props(5) + size(8, little-endian) +
        // LZMA data, as Zip.UnZipDate reads them ----
        static Dictionary<string, byte[]> clips = new Dictionary<string, byte[]>();

        static string UploadVoice(NameValueCollection f, string root)
        {
            int uid = Int(f, "uid");
            byte[] clip;
            try
            {
                clip = f["clip"] != null ? Convert.FromBase64String(f["clip"]) : SilentClip();
            }
            catch (FormatException)
            {
                return Result(1, "语音上传失败");
            }
            string name = uid + "_" + (clips.Count + 1) + ".lz";
            clips[name] = clip;
            ThreadPool.QueueUserWorkItem(_ => TcpServer.PushVoice(uid, name));
            JsonData d = JsonMapper.ToObject(Result(0, "语音上传成功"));
            d["filename"] = name;
            return d.ToJson();
        }

        static byte[] SilentClip()
        {
            // A tenth of a second.
            byte[] raw = new byte[RecordSound.Frequency / 10 * 2];
            MemoryStream packed = new MemoryStream();
            byte[] props;
            using (var lz = new SharpCompress.Compressors.LZMA.LzmaStream(new SharpCompress.Compressors.LZMA.LzmaEncoderProperties(), false, packed))
            {
                lz.Write(raw, 0, raw.Length);
                props = lz.Properties;
            }
            MemoryStream clip = new MemoryStream();
            clip.Write(props, 0, props.Length);
            clip.Write(BitConverter.GetBytes((long)raw.Length), 0, 8);
            byte[] data = packed.ToArray();
            clip.Write(data, 0, data.Length);
            return clip.ToArray();
        }

        // ---- per-user state ----
        class UserState
        {
            public Dictionary<int, string> Prizes = new Dictionary<int, string>();
            public Dictionary<int, int> Items = new Dictionary<int, int> { { 1000, 20 }, { 1001, 20 } };
        }

        static Dictionary<int, UserState> users = new Dictionary<int, UserState>();

        static UserState User(int uid)
        {
            UserState u;
            if (!users.TryGetValue(uid, out u))
            {
                u = new UserState();
                users[uid] = u;
            }
            return u;
        }

        // ---- tasks, kept on the account: a state moves one step at a time (1 done, 2 its prize
        // taken); the prize puts the task's coins (Task.xml) on the account. The billing stand-in
        // never pays, so the first recharge is never done. ----
        static string SetTask(NameValueCollection f)
        {
            ServerAccount a = TcpServer.FindByUid(Int(f, "uid"));
            int id = Int(f, "taskid");
            int state = Int(f, "taskstate");
            if (a == null)
            {
                return Result(1, "用户不存在");
            }
            int old;
            a.Tasks.TryGetValue(id, out old);
            if (state != old + 1 || state > 2)
            {
                return Result(1, "任务状态无效");
            }
            if (id == (int)TaskType.GoFirstCharge)
            {
                return Result(1, "还没有充值");
            }
            if (state == 2)
            {
                Task task = GameConfig.TaskConfig.GetTaskByID(id);
                if (task == null)
                {
                    return Result(1, "任务不存在");
                }
                TcpServer.Credit(a, task.CoinType, task.CoinVal);
            }
            a.Tasks[id] = state;
            return Result(0, "任务已更新");
        }

        // ---- prizes: each kind once a day, coins on the account. The login prize is that of the
        // account's login day (daynum); the VIP prize that of its VIP level, for a VIP only. ----
        static int[] loginPrize = { 1000, 1500, 2000, 2500, 3000, 4000, 5000 };
        static int[] vipPrize = { 2000, 5000, 10000 };

        static string GetPrize(NameValueCollection f)
        {
            int type = Int(f, "prizetype");
            JsonData d = JsonMapper.ToObject(Prize(Int(f, "uid"), type, Int(f, "daynum")));
            if (type == (int)PrizeType.pLogin)
            {
                GiftPacks(d);
            }
            return d.ToJson();
        }

        static string Prize(int uid, int type, int daynum)
        {
            UserState u = User(uid);
            string today = DateTime.Now.ToString("yyyyMMdd");
            string last;
            if (u.Prizes.TryGetValue(type, out last) && last == today)
            {
                return Result(1, "今日奖励已领取");
            }
            ServerAccount a = TcpServer.FindByUid(uid);
            if (a == null)
            {
                return Result(1, "用户不存在");
            }
            int coins;
            Vip vip;
            switch (type)
            {
                case (int)PrizeType.pLogin:
                    if (daynum != a.LoginDay) return Result(1, "登录天数不符");
                    coins = loginPrize[Math.Min(daynum, loginPrize.Length) - 1];
                    break;
                case (int)PrizeType.pVip:
                    vip = GameConfig.VipConfig.GetVip(a.VipPoints);
                    if (vip == null || daynum != vip.VipLevel) return Result(1, "VIP玩家才能领取");
                    coins = vipPrize[vip.VipLevel - 1];
                    break;
                default:
                    return Result(1, "奖励类型无效");
            }
            u.Prizes[type] = today;
            TcpServer.Credit(a, 0, coins);
            return Result(0, "领奖成功");
        }

        // ---- the gift packs, sent with the login prize's answer (Json_GetPrize_LoginPrize): rows of
        // Login_InputInfo (id, also the recharge's coin type; m the price in yuan; t the pay flag).
        // arr11 is the first row, arr12 the second (offered on leaving), arr13 the others. ----
        static string[,] giftPacks = { { "1", "1", "1" }, { "5", "6", "1" }, { "9", "30", "1" }, { "10", "98", "1" } };

        static void GiftPacks(JsonData d)
        {
            d["arr11"] = GiftPack(0);
            d["arr12"] = GiftPack(1);
            JsonData more = Array();
            for (int i = 2; i < giftPacks.GetLength(0); i++)
            {
                more.Add(GiftPack(i));
            }
            d["arr13"] = more;
        }

        static JsonData GiftPack(int i)
        {
            return Obj("id", giftPacks[i, 0], "m", giftPacks[i, 1], "t", giftPacks[i, 2]);
        }

        // ---- profile edits on the account: 1 password, 2 nick, 3 built-in head (the uploaded one is
        // dropped), 4 sign ----
        static string EditUser(NameValueCollection f)
        {
            ServerAccount a = TcpServer.FindByUid(Int(f, "uid"));
            string val = Str(f, "editval").Trim();
            if (val.Length == 0)
            {
                return Result(1, "修改内容不能为空");
            }
            if (a == null)
            {
                return Result(1, "用户不存在");
            }
            switch (Int(f, "edittype"))
            {
                case 1: a.Pwd = Md5(val); break;
                case 2: a.Nick = val; break;
                case 3: a.Head = val; a.Newhead = string.Empty; break;
                case 4: a.Autograph = val; break;
                default: return Result(1, "修改类型无效");
            }
            return Result(0, "修改成功");
        }

        // ---- the recharge packages (UiFrmPay reads root//list: money, label, imp_p); the billing stand-in
        // never pays, so none was bought ----
        static int[] payRmb = { 6, 30, 98 };

        static string PayXml()
        {
            StringBuilder sb = new StringBuilder("<root><list>");
            for (int i = 0; i < payRmb.Length; i++)
            {
                sb.AppendFormat("<money rmb=\"{0}\" ld=\"{1}\" pic=\"{2}\" vip=\"0\" giftbag=\"\" st=\"\"/>", payRmb[i], payRmb[i] * 10000, i + 1);
            }
            sb.Append("<label val=\"充值即送来豆\" val2=\"首充双倍\" bl=\"10000\"/><imp_p>");
            foreach (int rmb in payRmb)
            {
                sb.AppendFormat("<val money=\"{0}\" num=\"0\"/>", rmb);
            }
            sb.Append("</imp_p></list></root>");
            return sb.ToString();
        }
    }
}
