// Temporary stand-ins for classes owned by other helpers (deleted before the final commit).
using System.Collections.Generic;

public static class MessageData
{
    public static string PwdMd5(string s) { return System.Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(s))).ToLower(); }
}
public static partial class GameConfig
{
    static LitJson.JsonData set = LitJson.JsonMapper.ToObject(System.IO.File.ReadAllText(System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources", "Config", "settings.json")));
    public static string URL_Web = "http://" + (string)set["ServerHost"] + ":" + (int)set["WebPort"] + "/";
    public static string URL_API = URL_Web + "api";
    public static string URL_GameIco = URL_Web + "ico/";
    public static string Active_adsUrl = URL_Web + "ads";
    public static string[] UrlGetPrizeInfo = { URL_Web + "prize/list_" };
    public static string[] UrlGetPrizeConvert = { URL_Web + "prize/convert" };
    public static string[] UrlGetUserInfo = { URL_Web + "prize/userinfo" };
    public static string ImgDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "webshim", "img") + "/";
    public static string ExchangeImgPath = ImgDataPath;
    public static int GameId = 1, GameCurrSP = 1;
    public static string GameChannel = "0", GameChannelVer = "1";
    public enum enPrizeRetState { enSuccess = 1, enNoUserInfo = 2 }
    public enum enNewAwardCoinType { enCoin1, enCoin2, enCoin3, enCoin4, enCoin5, enCoin6, enCoin7, enCoin8 }
    public enum enNewAwardRslt { enSuccess, enFailCoin1, enFailCoin2, enFailCoin3, enFailCoin4, enFailCoin5, enFailCoin6, enFailCoin7, enFailCoin8, enFailTelMoney, enFailQQ, enFailInfo, enFailUnknow }
}
public class MyInifo { public int uid, sp; }
public partial class MessageLogic : UnityEngine.MonoBehaviour { public static int Time_Server; public static MyInifo MyGameInfo = new MyInifo(); }
public class PlayerTask
{
    public Dictionary<int, int> States = new Dictionary<int, int>();
    public int GetTaskState(int id) { int v; States.TryGetValue(id, out v); return v; }
}
public class Player
{
    public int Uid, sp; public int m_Uid { get { return Uid; } set { Uid = value; } }
    public string pwdMd5 = "", Nick = "", Newhead = "", Autograph = "", HeadImgName = "";
    public long m_Coin0, m_Coin1, m_Coin3, m_Coin4, m_Coin5, m_Coin6, m_Coin7;
    public PlayerTask Task = new PlayerTask();
}
public static class Desk { public static Player[] Players = { new Player(), new Player(), new Player(), new Player() }; }
public class CNString { public string strMianFei = "免费", strCoinRank = "a", strVipRank = "b", strMenRank = "c", strCharmRank = "d"; }
public static class ConstString { public static string[] CoinName = { "金币", "来豆", "c2", "魅力", "c4", "兑换券", "c6", "c7" }; public static CNString Constring = new CNString(); }
public partial class ItemSrc { }
