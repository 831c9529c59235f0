// The server stand-in's prize shop, read by Award (AwardMgr.cs): GET prize/list_{sp}.xml lists the
// prizes, POST prize/convert exchanges one for the account's exchange coins (its coin 5, dhk, the
// client's m_Coin5), POST prize/userinfo gives back the contact details the last exchange sent.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Security;
using System.Text;

namespace GameServer
{
    public static partial class WebApi
    {
        class AwardRow
        {
            public int Pid, Coin, Val, AddrType, PType, Hot, Sort;
            public string Name, Str;
        }

        // coint 5 is the exchange coin (m_Coin5); addrtype 1 phone top-up, 2 QQ, 3 postal address.
        static List<AwardRow> awards = new List<AwardRow>
        {
            new AwardRow { Pid = 101, Name = "十元话费", Coin = 5, Val = 100, Str = "充入填写的手机号", AddrType = 1, PType = 1, Hot = 2, Sort = 3 },
            new AwardRow { Pid = 102, Name = "QQ会员一月", Coin = 5, Val = 150, Str = "充入填写的QQ号", AddrType = 2, PType = 2, Hot = 0, Sort = 2 },
            new AwardRow { Pid = 103, Name = "麻将礼盒", Coin = 5, Val = 300, Str = "寄往填写的地址", AddrType = 3, PType = 3, Hot = 1, Sort = 1 },
        };

        // The contact details of each uid's last exchange.
        static Dictionary<int, string[]> awardInfo = new Dictionary<int, string[]>();
        static readonly string[] infoKeys = { "qq", "telmoney", "uname", "bianma", "addr", "tel" };

        static string Award(string name, NameValueCollection f, string root)
        {
            if (name == "convert") return AwardConvert(f);
            if (name == "userinfo") return UserInfo(f);
            if (!name.EndsWith(".xml")) return null;
            StringBuilder sb = new StringBuilder("<root><urls num=\"1\"><u id=\"1\" ad=\"" + root + "img/prize/\"/></urls>");
            sb.AppendFormat("<prize num=\"{0}\">", awards.Count);
            for (int i = 0; i < awards.Count; i++)
            {
                AwardRow a = awards[i];
                sb.AppendFormat("<p id=\"{0}\" pid=\"{1}\" name=\"{2}\" ad=\"{1}.png\" coint=\"{3}\" val=\"{4}\" str=\"{5}\" addrtype=\"{6}\" ptype=\"{7}\" hot=\"{8}\" sort=\"{9}\"/>",
                    i + 1, a.Pid, SecurityElement.Escape(a.Name), a.Coin, a.Val, SecurityElement.Escape(a.Str), a.AddrType, a.PType, a.Hot, a.Sort);
            }
            sb.Append("</prize></root>");
            return sb.ToString();
        }

        static string AwardConvert(NameValueCollection f)
        {
            string uid = Str(f, "uid");
            string ckey = Md5(uid + Str(f, "pid") + Str(f, "qq") + Str(f, "telmoney") + Str(f, "bianma") + Str(f, "tel") + Str(f, "time"));
            ServerAccount u = TcpServer.FindByUid(Int(f, "uid"));
            AwardRow a = awards.Find(x => x.Pid == Int(f, "pid"));
            int state;
            if (ckey != Str(f, "ckey") || a == null || u == null)
            {
                state = -1;
            }
            else if ((a.AddrType == 1 && Str(f, "telmoney") == string.Empty) || (a.AddrType == 2 && Str(f, "qq") == string.Empty)
                || (a.AddrType == 3 && (Str(f, "uname") == string.Empty || Str(f, "tel") == string.Empty || Str(f, "addr") == string.Empty)))
            {
                state = (int)GameConfig.enPrizeRetState.enNoUserInfo;
            }
            else if (u.Coins[5] < a.Val)
            {
                // Not enough exchange coins: neither success nor missing details.
                state = -2;
            }
            else
            {
                u.Coins[5] -= a.Val;
                string[] info = new string[infoKeys.Length];
                for (int i = 0; i < infoKeys.Length; i++)
                {
                    info[i] = Str(f, infoKeys[i]);
                }
                awardInfo[u.Uid] = info;
                state = (int)GameConfig.enPrizeRetState.enSuccess;
            }
            return "<root><user state=\"" + state + "\" dhk=\"" + (u != null ? u.Coins[5] : 0) + "\"/></root>";
        }

        static string UserInfo(NameValueCollection f)
        {
            string[] info;
            bool ok = awardInfo.TryGetValue(Int(f, "uid"), out info) && Str(f, "ckey") == Md5(Str(f, "uid") + Str(f, "time"));
            StringBuilder sb = new StringBuilder("<root><userAddr state=\"" + (ok ? 1 : 0) + "\"");
            for (int i = 0; i < infoKeys.Length; i++)
            {
                sb.AppendFormat(" {0}=\"{1}\"", infoKeys[i], ok ? SecurityElement.Escape(info[i]) : string.Empty);
            }
            sb.Append("/></root>");
            return sb.ToString();
        }
    }
}
