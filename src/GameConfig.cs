/*
 * Holds the game's static settings, which Init fills. Server, URLs, cache folders, game identity
 * and flags come from the Config/settings JSON asset through LitJson. Table deserializes the XML
 * tables. The sound settings prefer a saved gameset.json under persistentDataPath over the bundled
 * Config/GameSet. SaveGameSet writes them back. Until Init runs, every field holds its default.
 */
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// 游戏配置: 设置文件 Resources/Config/settings.json 和 Resources/Config 下的各配置表
/// </summary>
public class GameConfig
{
    /// <summary>
    /// 兑奖的货币类型, 值为 ConstString.CoinName 的下标
    /// </summary>
    public enum enNewAwardCoinType
    {
        /// <summary>
        /// Values equal the CoinName indexes, so casting one to int picks the currency's name. For
        /// example, enCoin6 is 5, which is 兑换券.
        /// </summary>
        enCoin1 = 0,
        enCoin2 = 1,
        enCoin3 = 2,
        enCoin4 = 3,
        enCoin5 = 4,
        enCoin6 = 5,
        enCoin7 = 6,
        enCoin8 = 7,
    }

    /// <summary>
    /// 兑奖条件检测结果, 0 成功
    /// </summary>
    public enum enNewAwardRslt
    {
        /// <summary>
        /// Codes 1–8 run one above enCoin1–enCoin8. Only 0 counts as success, as HostInput's
        /// CheckAward test shows.
        /// </summary>
        enSuccess = 0,
        enFailCoin1 = 1,
        enFailCoin2 = 2,
        enFailCoin3 = 3,
        enFailCoin4 = 4,
        enFailCoin5 = 5,
        enFailCoin6 = 6,
        enFailCoin7 = 7,
        enFailCoin8 = 8,
        enFailTelMoney = 9,
        enFailQQ = 10,
        enFailInfo = 11,
        enFailUnknow = 12,
    }

    /// <summary>
    /// 兑奖回复的状态(服务器的 state)
    /// </summary>
    public enum enPrizeRetState
    {
        /// <summary>
        /// Unlike enNewAwardRslt, success here is 1, not 0.
        /// </summary>
        enSuccess = 1,
        enNoUserInfo = 2,
    }

    //游戏服务器
    public static string ServerHost;
    public static int ServerPort;

    //网站
    public static string URL_API;
    public static string URL_Web;
    public static string URL_GameIco;
    public static string URL_ShopIco;
    public static string Active_adsUrl;
    public static string[] UrlGetPrizeInfo;
    public static string[] UrlGetPrizeConvert;
    public static string[] UrlGetUserInfo;

    //本地缓存目录(以 '/' 结尾)
    public static string ImgDataPath;
    public static string ExchangeImgPath;

    public static int GameId;
    public static string GameName;
    public static string GameChannel;
    public static string GameChannelVer;
    public static int GameCurrSP;

    public static int LoginSelEnable;       //宝箱图标开关
    public static bool Test_ShowLogin;      //显示登录框
    public static int ThirdAcccount;        //0 自己的账号, 否则由宿主管理账号

    //测试账号(GameSDK.GetPlayerInfo)
    public static string TestUserid;
    public static string TestPwd;

    //配置表
    public static List<ShopItem> ShopList;
    public static VipConfig VipConfig;
    public static TaskConfig TaskConfig;
    public static SrcItemConfig SrcItemList;
    public static GameSet GameSetConfig;

    /// <summary>
    /// 玩家的声音设置, 在 persistentDataPath 下
    /// </summary>
    public const string GameSetFile = "gameset.json";

    /// <summary>
    /// 读取设置文件和配置表, 声音设置有保存的时读取保存的
    /// </summary>
    public static void Init()
    {
        // Each key is read by a cast on JsonData, so the file must hold every key with the
        // matching JSON type: ServerPort as an integer and Test_ShowLogin as a boolean. A missing
        // key or a wrong type makes Init throw.
        JsonData s = JsonMapper.ToObject(HallResHelper.LoadTexgAsset("Config/settings").text);
        ServerHost = (string)s["ServerHost"];
        ServerPort = (int)s["ServerPort"];

        URL_API = (string)s["URL_API"];
        URL_Web = (string)s["URL_Web"];
        URL_GameIco = (string)s["URL_GameIco"];
        URL_ShopIco = (string)s["URL_ShopIco"];
        Active_adsUrl = (string)s["Active_adsUrl"];
        UrlGetPrizeInfo = ToArray(s["UrlGetPrizeInfo"]);
        UrlGetPrizeConvert = ToArray(s["UrlGetPrizeConvert"]);
        UrlGetUserInfo = ToArray(s["UrlGetUserInfo"]);

        // Both cache folders are created if absent and end with '/', so callers can append a file
        // name directly.
        ImgDataPath = LocalDir((string)s["ImgDataPath"]);
        ExchangeImgPath = LocalDir((string)s["ExchangeImgPath"]);

        GameId = (int)s["GameId"];
        GameName = (string)s["GameName"];
        GameChannel = (string)s["GameChannel"];
        GameChannelVer = (string)s["GameChannelVer"];
        GameCurrSP = (int)s["GameCurrSP"];

        LoginSelEnable = (int)s["LoginSelEnable"];
        Test_ShowLogin = (bool)s["Test_ShowLogin"];
        ThirdAcccount = (int)s["ThirdAcccount"];

        TestUserid = (string)s["TestUserid"];
        TestPwd = (string)s["TestPwd"];

        ShopList = Table<List<ShopItem>>("Config/Shop");
        VipConfig = Table<VipConfig>("Config/Vip");
        TaskConfig = Table<TaskConfig>("Config/Task");
        SrcItemList = Table<SrcItemConfig>("Config/SrcItem");
        string gameSet = FileSDK.GetFileStr(GameSetFile);
        // A saved file, written by SaveGameSet, replaces the bundled table entirely. No
        // field-by-field merge takes place.
        GameSetConfig = gameSet != null ? JsonMapper.ToObject<GameSet>(gameSet) : Table<GameSet>("Config/GameSet");
    }

    /// <summary>
    /// 保存玩家的声音设置, 下次启动时读取
    /// </summary>
    public static void SaveGameSet()
    {
        // Writes the whole current GameSetConfig as JSON to gameset.json, replacing what was
        // there. The next Init reads it instead of Config/GameSet.
        FileSDK.WriteFilestr(GameSetFile, JsonMapper.ToJson(GameSetConfig));
    }

    private static T Table<T>(string path)
    {
        return XMlDesSer.XmlDeserialize<T>(HallResHelper.LoadTexgAsset(path).text);
    }

    private static string[] ToArray(JsonData arr)
    {
        // Expects a JSON array of strings. For example, ["a","b"] gives a two-element string array
        // in the same order.
        string[] ret = new string[arr.Count];
        for (int i = 0; i < arr.Count; i++)
        {
            ret[i] = (string)arr[i];
        }
        return ret;
    }

    /// <summary>
    /// persistentDataPath 下的目录, 不存在时创建
    /// </summary>
    private static string LocalDir(string name)
    {
        // CreateDirectory does nothing if the folder already exists, so repeated Init calls are
        // harmless here.
        string dir = Path.Combine(Application.persistentDataPath, name);
        Directory.CreateDirectory(dir);
        return dir + "/";
    }
}
