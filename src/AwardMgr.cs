/*
 * Downloads the prize catalogue XML, prize images, prize redemption results and the player's
 * stored contact details. Every coroutine is started on mon, so mon must be assigned before
 * DownLoadAwardImg, askGetPrize or askGetUserInfo is called. askAwardXml fills awardCurrAwardArr:
 * bucket 0 holds prizes whose hot value is positive, and each prize also goes into the bucket
 * indexed by its ptype. It also sets GameAwards.UrlPath, the prefix used for image URLs. dh_myinfo
 * is shared state: askGetUserInfo fills it, IEaskGetPrize sends it, and CheckAwardUInfo checks it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
/// <summary>
/// 游戏奖励相关
/// </summary>
public static class Award
{

    /// <summary>
    /// 当前游戏中的奖品种类
    /// </summary>
    public static List<GameAwards>[] awardCurrAwardArr = new List<GameAwards>[4];

    /// <summary>
    /// 已成功获取路径列表
    /// </summary>
    public static bool IsLoadXml = false;

    /// <summary>
    /// Host MonoBehaviour for every coroutine started here; a null value makes those calls throw.
    /// </summary>
    public static MonoBehaviour mon;

    private static GameAwards selectAward;

    public static dh_userInfo dh_myinfo = new dh_userInfo();

    /// <summary>
    /// Raised only after a prize's image has actually been loaded into award.image.
    /// </summary>
    public static event LoadImgFinish eventLoadImgFinish;

    #region 奖品下载
    /// <summary>
    /// Tries the catalogue mirrors in shuffled order until one answers without error. The file name
    /// is the player's sp followed by ".xml".
    /// </summary>
    public static IEnumerator askAwardXml()
    {
        int urlidx = 0;
        int[] index = new int[GameConfig.UrlGetPrizeInfo.Length];
        for (int i = 0; i < GameConfig.UrlGetPrizeInfo.Length; i++)
        {
            index[i] = i;
        }

        //洗牌算法中引入的变量index的值是同时改变的
        for (int i = 0; i < GameConfig.UrlGetPrizeInfo.Length; i++)
        {
            // The shuffle runs one pass per URL, and each pass swaps two randomly chosen
            // positions, which may be the same. With 3 URLs, Random.Range(0, 100) yields 0..99 and
            // the modulo maps it to an index of 0..2.
            int idx1 = Random.Range(0, 100) % GameConfig.UrlGetPrizeInfo.Length;
            int idx2 = Random.Range(0, 100) % GameConfig.UrlGetPrizeInfo.Length;
            int tmp = index[idx1];
            index[idx1] = index[idx2];
            index[idx2] = tmp;
        }

        // The buckets are recreated before the download, so a repeated call discards the prizes
        // from the earlier call.
        for (int i = 0; i < awardCurrAwardArr.Length; i++)
        {
            awardCurrAwardArr[i] = new List<GameAwards>();
        }


        WWW www = null;
        // If every mirror fails, the loop ends holding the last failed request and the parse below
        // runs on its text. Any exception there is swallowed, leaving IsLoadXml false.
        while (urlidx < GameConfig.UrlGetPrizeInfo.Length)
        {
            www = new WWW(GameConfig.UrlGetPrizeInfo[index[urlidx]] + MessageLogic.MyGameInfo.sp + ".xml");
            urlidx++;
            yield return www;

            if (www.error == null)
                break;

        }

        try
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(www.text);

            XmlNode listNodes = doc.SelectSingleNode("//urls");
            XmlNode item;

            int count = int.Parse(listNodes.Attributes["num"].Value);
            // Picks a server id in 1..count; for example, with num="3" the value 0..99 % 3 + 1
            // lands on 1, 2 or 3. The u element with that id supplies the image URL prefix.
            int serIdx = Random.Range(0, 100) % count + 1;
            listNodes = listNodes.SelectSingleNode("u[@id=" + serIdx + "]");

            GameAwards.UrlPath = listNodes.Attributes["ad"].Value;

            listNodes = doc.SelectSingleNode("//prize");
            count = int.Parse(listNodes.Attributes["num"].Value);
            for (int i = 0; i < count; i++)
            {
                // Prizes are looked up by id 1..num rather than by document order. A missing id
                // yields a null node and an exception that ends the loop; prizes added before that
                // point remain, and IsLoadXml stays false.
                item = listNodes.SelectSingleNode("p[@id=" + (i + 1) + "]");
                GameAwards tmpAward = new GameAwards();
                tmpAward.awardID = int.Parse(item.Attributes["pid"].Value);
                tmpAward.strName = item.Attributes["name"].Value;
                tmpAward.strUrlimg = item.Attributes["ad"].Value;
                tmpAward.coinType = int.Parse(item.Attributes["coint"].Value);
                tmpAward.coinVal = int.Parse(item.Attributes["val"].Value);
                tmpAward.des = item.Attributes["str"].Value;
                tmpAward.awardType = int.Parse(item.Attributes["addrtype"].Value);
                tmpAward.ptype = int.Parse(item.Attributes["ptype"].Value);
                // An empty hot or sort attribute leaves the value at 0, while a missing attribute
                // throws.
                if(item.Attributes["hot"].Value != string.Empty)
                tmpAward.hot = int.Parse(item.Attributes["hot"].Value);
                if(item.Attributes["sort"].Value != string.Empty)
                    tmpAward.sort = int.Parse(item.Attributes["sort"].Value);
                if(tmpAward.hot > 0)
                {
                    awardCurrAwardArr[0].Add(tmpAward);
                }
                // ptype is used directly as the bucket index, so it must be 0..3; any other value
                // throws and stops the loading.
                awardCurrAwardArr[tmpAward.ptype].Add(tmpAward);
            }
            IsLoadXml = true;
        }
        catch (System.Exception e)
        {

        }

        // The sorting runs even after a failed parse. Bucket 0 is ordered by hot, highest first
        // (hot 5 and 9 become 9, 5); the other buckets are ordered by sort, also descending.
        awardCurrAwardArr[0].Sort(
            delegate(GameAwards a, GameAwards b)
            {
                return b.hot - a.hot;
            }
            );

        for(int i =1; i < awardCurrAwardArr.Length; i++)
        {
            awardCurrAwardArr[i].Sort(
                delegate(GameAwards a, GameAwards b)
                {
                    return b.sort - a.sort;
                }
                );
        }
    }

    /// <summary>
    /// A download starts only while no image is cached, so a successful load makes later calls do
    /// nothing.
    /// </summary>
    public static void DownLoadAwardImg(GameAwards award) 
    {
        if (award.image == null)
        {
            mon.StartCoroutine(loadImage(award, GameAwards.UrlPath + award.strUrlimg));
        }
    }

    public static IEnumerator loadImage(GameAwards award, string url)
    {
        WWW www = new WWW(url);
        yield return www;
        try
        {
            // A response of exactly this byte length is not used as the image. The event then does
            // not fire, and a later DownLoadAwardImg call downloads again.
            if (www.error == null && www.bytes.Length != 2847)
            {
                award.image = www.texture;
            }
        
            if (eventLoadImgFinish != null && award.image != null) 
            {
                eventLoadImgFinish(award);
            }
            www.Dispose();
        }
        catch (System.Exception e)
        {
            www.Dispose();
        }
        
    }
    #endregion
    #region 完成奖励发放
    /// <summary>
    /// The redemption result arrives through callback once the request finishes.
    /// </summary>
    public static void askGetPrize(GameAwards aw, AwardCallBack callback)
    {
        mon.StartCoroutine(IEaskGetPrize(aw, callback));
    }

    public static IEnumerator IEaskGetPrize(GameAwards aw, AwardCallBack callback)
    {
        int ret = 0;
        
        WWWForm form = new WWWForm();
        string time = MessageLogic.Time_Server.ToString();
        string uid = MessageLogic.MyGameInfo.uid.ToString();
        form.AddField("uid", uid);
        form.AddField("pid", aw.awardID);
        form.AddField("qq", dh_myinfo.QQ);
        form.AddField("telmoney", dh_myinfo.TelMoney);
        form.AddField("uname", dh_myinfo.Name);
        form.AddField("bianma", dh_myinfo.Bianma);
        form.AddField("addr", dh_myinfo.Addr);
        form.AddField("tel", dh_myinfo.Tel);
        form.AddField("time", time);

        // The ckey is the MD5 of uid, award id, QQ, TelMoney, Bianma, Tel and time joined without
        // separators. uname and addr are sent but are not part of the key.
        string md5psw = MessageData.PwdMd5(uid + aw.awardID.ToString() + dh_myinfo.QQ + dh_myinfo.TelMoney + dh_myinfo.Bianma + dh_myinfo.Tel + time);
        form.AddField("ckey", md5psw);
        // One convert URL is picked at random, and there is no retry on another one.
        int urlidx = Random.Range(0, 100) % GameConfig.UrlGetPrizeConvert.Length;
        WWW www = new WWW(GameConfig.UrlGetPrizeConvert[urlidx], form);
        yield return www;
        try
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(www.text);
            XmlNode listNodes = doc.SelectSingleNode("//user");
            // ret stays 0 if the XML or the state attribute cannot be read. If state parses but
            // dhk does not, ret keeps the parsed state, yet m_Coin5 is not updated.
            ret = int.Parse(listNodes.Attributes["state"].Value);
            long convertCoin = long.Parse(listNodes.Attributes["dhk"].Value);
            switch (ret)
            {
                case (int)GameConfig.enPrizeRetState.enSuccess:
                    // On success the player's m_Coin5 is overwritten with the server's dhk value
                    // rather than adjusted by it.
                    Desk.Players[0].m_Coin5 =convertCoin;
                    break;
                case (int)(GameConfig.enPrizeRetState.enNoUserInfo):
                    break;
                default:
                    break;
            }
        }
        catch (System.Exception e)
        {
            
        }
        // The callback runs whatever the outcome, so it must not be null.
        callback(ret);
    }
    #endregion

    #region 获取玩家的个人信息
    public static void askGetUserInfo()
    {
        mon.StartCoroutine(IEaskGetUserInfo());
    }

    public static IEnumerator IEaskGetUserInfo()
    {
        // Each iteration waits one frame, and the loop ends once MessageLogic.Time_Server has
        // reached 100. The time and ckey are therefore built from a non-trivial server time value.
        while (MessageLogic.Time_Server < 100) 
        {
            yield return 1;
        }
        WWWForm form = new WWWForm();
        string time = MessageLogic.Time_Server.ToString();
        string uid = MessageLogic.MyGameInfo.uid.ToString();
        form.AddField("uid", uid);
        form.AddField("time", time);

        // The ckey is the MD5 of uid followed by time.
        string md5psw = MessageData.PwdMd5(uid + time);
        form.AddField("ckey", md5psw);
        int urlidx = Random.Range(0, 100) % GameConfig.UrlGetUserInfo.Length;
        WWW www = new WWW(GameConfig.UrlGetUserInfo[urlidx], form);
        yield return www;
        
        try
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(www.text);
            XmlNode listNodes = doc.SelectSingleNode("//userAddr");
            int state = int.Parse(listNodes.Attributes["state"].Value);
            // Only state 1 copies the fields. Any other state or a parse failure leaves dh_myinfo
            // with its previous values.
            if (state == 1)
            {
                dh_myinfo.QQ = listNodes.Attributes["qq"].Value;
                dh_myinfo.TelMoney = listNodes.Attributes["telmoney"].Value;
                dh_myinfo.Name = listNodes.Attributes["uname"].Value;
                dh_myinfo.Bianma = listNodes.Attributes["bianma"].Value;
                dh_myinfo.Addr = listNodes.Attributes["addr"].Value;
                dh_myinfo.Tel = listNodes.Attributes["tel"].Value;
            }
        }
        catch (System.Exception e)
        {
            
        }

    }

    static void Clear()
    {


    }
    #endregion
}
public class GameAwards
{
    /// <summary>
    /// Shared prefix set by askAwardXml and joined with strUrlimg to form the image URL.
    /// </summary>
    public static string UrlPath;

    /// <summary>
    /// 图片资源
    /// </summary>
    public Texture image;

    /// <summary>
    /// 物品ID
    /// </summary>
    public int awardID;
    /// <summary>
    /// 物品名字
    /// </summary>
    public string strName;
    /// <summary>
    /// 物品图片地址
    /// </summary>
    public string strUrlimg;
    /// <summary>
    /// 货币类型
    /// </summary>
    public int coinType;
    /// <summary>
    /// 兑换需要的数值
    /// </summary>
    public int coinVal;
    /// <summary>
    /// 物品描述
    /// </summary>
    public string des;

    /// <summary>
    /// 热门排序值
    /// </summary>
    public int hot;

    public int sort;
    /// <summary>
    /// 奖品类别
    /// </summary>
    public int ptype;

    /// <summary>
    /// 奖品数据存取:0.无存取;1.存储电话号码；2.存储qq;3.存储收获地址
    /// </summary>
    public int awardType;

    /// <summary>
    /// For coinVal 50 and coinType 2 this yields "50" followed by CoinName[2]. A coinVal of zero or
    /// less shows the free-of-charge string instead.
    /// </summary>
    public string strCoin
    {
        get
        {
            if(coinVal > 0)
                return coinVal.ToString() + ConstString.CoinName[coinType];
            return ConstString.Constring.strMianFei;
        }
    }

    /// <summary>
    /// 检测通用物品领取条件是否成立
    /// </summary>
    /// <param name="p">玩家</param>
    /// <returns>0是成功</returns>
    public int CheckAward(Player p)
    {
        // Returns enSuccess when the player's balance for this coinType is at least coinVal.
        // Otherwise it returns that currency's failure code, and an unrecognised coinType gives
        // enFailUnknow.
        int result = (int)GameConfig.enNewAwardRslt.enSuccess;
        switch (coinType)
        {
            case (int)GameConfig.enNewAwardCoinType.enCoin1:
                if (p.m_Coin0 < coinVal)
                {
                    result = (int)GameConfig.enNewAwardRslt.enFailCoin1;
                    break;
                }
                break;
            case (int)GameConfig.enNewAwardCoinType.enCoin2:
                if (p.m_Coin1 < coinVal)
                {
                    result = (int)GameConfig.enNewAwardRslt.enFailCoin2;
                    break;
                }
                break;
            case (int)GameConfig.enNewAwardCoinType.enCoin3:
                if (p.m_Coin3 < coinVal)
                {
                    result = (int)GameConfig.enNewAwardRslt.enFailCoin3;
                    break;
                }
                break;
            case (int)GameConfig.enNewAwardCoinType.enCoin4:
                if (p.m_Coin4 < coinVal)
                {
                    result = (int)GameConfig.enNewAwardRslt.enFailCoin4;
                    break;
                }
                break;
            case (int)GameConfig.enNewAwardCoinType.enCoin5:
                if (p.m_Coin4 < coinVal)
                {
                    result = (int)GameConfig.enNewAwardRslt.enFailCoin5;
                    break;
                }
                break;
            case (int)GameConfig.enNewAwardCoinType.enCoin6:
                if (p.m_Coin5 < coinVal)
                {
                    result = (int)GameConfig.enNewAwardRslt.enFailCoin6;
                    break;
                }
                break;
            case (int)GameConfig.enNewAwardCoinType.enCoin7:
                if (p.m_Coin6 < coinVal)
                {
                    result = (int)GameConfig.enNewAwardRslt.enFailCoin7;
                    break;
                }
                break;
            case (int)GameConfig.enNewAwardCoinType.enCoin8:
                if (p.m_Coin7 < coinVal)
                {
                    result = (int)GameConfig.enNewAwardRslt.enFailCoin8;
                    break;
                }
                break;
            default:
                result = (int)GameConfig.enNewAwardRslt.enFailUnknow;
                break;
        }
        return result;
    }
    /// <summary>
    /// 检测是否需要存储用户信息
    /// </summary>
    public int CheckAwardUInfo()
    {
        // Type 3 needs all four of Name, Tel, Bianma and Addr, and any one of them being empty
        // gives enFailInfo. Types 1 and 2 check TelMoney and QQ respectively. A type outside 0..3
        // gives enFailUnknow.
        int result =(int)GameConfig.enNewAwardRslt.enSuccess;
        switch(awardType)
        {
            case 0: break;
            case 1: 
                {
                    if(Award.dh_myinfo.TelMoney == string.Empty)
                        result = (int)GameConfig.enNewAwardRslt.enFailTelMoney;
                } 
                break;
            case 2: 
                {
                    if (Award.dh_myinfo.QQ == string.Empty)
                        result = (int)GameConfig.enNewAwardRslt.enFailQQ;
                }
                break;
            case 3: 
                {
                    if (Award.dh_myinfo.Name == string.Empty)
                        result = (int)GameConfig.enNewAwardRslt.enFailInfo;

                    if (Award.dh_myinfo.Tel == string.Empty)
                        result = (int)GameConfig.enNewAwardRslt.enFailInfo;

                    if (Award.dh_myinfo.Bianma == string.Empty)
                        result = (int)GameConfig.enNewAwardRslt.enFailInfo;

                    if (Award.dh_myinfo.Addr == string.Empty)
                        result = (int)GameConfig.enNewAwardRslt.enFailInfo;
                } 
                break;
            default:
                result = (int)GameConfig.enNewAwardRslt.enFailUnknow;
                break;
        }
        return result;
    }
}

/// <summary>
/// 用户信息
/// </summary>
public class dh_userInfo
{
    /// <summary>
    /// An empty string marks a field as not provided, which is what CheckAwardUInfo tests.
    /// askGetUserInfo fills these fields only on state 1.
    /// </summary>
    public string QQ = string.Empty;
    public string TelMoney = string.Empty;
    public string Name = string.Empty;
    public string Bianma = string.Empty;
    public string Addr = string.Empty;
    public string Tel = string.Empty;
}
