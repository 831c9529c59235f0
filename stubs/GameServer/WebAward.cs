// The server stand-in's prize shop, read by Award (AwardMgr.cs): GET prize/list_{sp}.xml lists the
// prizes, POST prize/convert exchanges one for the user's exchange coins (dhk, the client's
// m_Coin5), POST prize/userinfo gives back the contact details the last exchange sent.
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

        class AwardUser
        {
            public long Dhk = 500;
            public string[] Info;
        }

        static Dictionary<int, AwardUser> awardUsers = new Dictionary<int, AwardUser>();
        static readonly string[] infoKeys = { "qq", "telmoney", "uname", "bianma", "addr", "tel" };

        static AwardUser AwardOf(int uid)
        {
            AwardUser a;
            if (!awardUsers.TryGetValue(uid, out a))
            {
                a = new AwardUser();
                awardUsers[uid] = a;
            }
            return a;
        }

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
            AwardUser u = AwardOf(Int(f, "uid"));
            AwardRow a = awards.Find(x => x.Pid == Int(f, "pid"));
            int state;
            if (ckey != Str(f, "ckey") || a == null)
            {
                state = -1;
            }
            else if ((a.AddrType == 1 && Str(f, "telmoney") == string.Empty) || (a.AddrType == 2 && Str(f, "qq") == string.Empty)
                || (a.AddrType == 3 && (Str(f, "uname") == string.Empty || Str(f, "tel") == string.Empty || Str(f, "addr") == string.Empty)))
            {
                state = (int)GameConfig.enPrizeRetState.enNoUserInfo;
            }
            else if (u.Dhk < a.Val)
            {
                // Not enough exchange coins: neither success nor missing details.
                state = -2;
            }
            else
            {
                u.Dhk -= a.Val;
                u.Info = new string[infoKeys.Length];
                for (int i = 0; i < infoKeys.Length; i++)
                {
                    u.Info[i] = Str(f, infoKeys[i]);
                }
                state = (int)GameConfig.enPrizeRetState.enSuccess;
            }
            return "<root><user state=\"" + state + "\" dhk=\"" + u.Dhk + "\"/></root>";
        }

        static string UserInfo(NameValueCollection f)
        {
            AwardUser u = AwardOf(Int(f, "uid"));
            bool ok = Str(f, "ckey") == Md5(Str(f, "uid") + Str(f, "time")) && u.Info != null;
            StringBuilder sb = new StringBuilder("<root><userAddr state=\"" + (ok ? 1 : 0) + "\"");
            for (int i = 0; i < infoKeys.Length; i++)
            {
                sb.AppendFormat(" {0}=\"{1}\"", infoKeys[i], ok ? SecurityElement.Escape(u.Info[i]) : string.Empty);
            }
            sb.Append("/></root>");
            return sb.ToString();
        }
    }
}
