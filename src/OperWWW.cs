using UnityEngine;

/// <summary>
/// The recharge package list and the friend operations of the web server.
/// </summary>
public class OperWWW
{
    private static OperWWW self;
    public static OperWWW Self
    {
        get
        {
            if (self == null)
            {
                self = new OperWWW();
            }
            return self;
        }
    }

    /// <summary>
    /// Raised with the reply of a friend operation sent by ChatOper.
    /// </summary>
    public event MyChatOper event_mychatoper;

    // The last recharge package XML taken in.
    private static string payXml;

    /// <summary>
    /// The addresses of the recharge package XML for the current sp and player, one per mirror.
    /// </summary>
    public static string[] GetChongzhi_Url()
    {
        return new string[] { GameConfig.URL_Web + "pay/" + GameConfig.GameCurrSP + ".xml?uid=" + Desk.Players[0].Uid };
    }

    /// <summary>
    /// Keeps the downloaded recharge package XML; the pay form builds its rows itself.
    /// </summary>
    public static void PushXML(string xml)
    {
        payXml = xml;
    }

    /// <summary>
    /// Sends a friend operation (oper 2: add fuid as a friend, with the text sms) for the local player;
    /// the reply raises event_mychatoper.
    /// </summary>
    public void ChatOper(int oper, string fuid, string sms)
    {
        Player p = Desk.Players[0];
        WWWForm form = GameWWW.Form(p.Uid, p.pwdMd5, p.sp);
        form.AddField("oper", oper);
        form.AddField("fuid", fuid);
        form.AddField("sms", sms);
        GameWWW.DownLoad(GameConfig.URL_Web + "friend", form, null, delegate (WWW www, object arg)
        {
            if (www.error == null && event_mychatoper != null)
            {
                event_mychatoper(www.text, oper, fuid, sms);
            }
        });
    }
}
