/*
 * Plain data holders for friends, gifts, messages, user info, game lists and payment entries, most
 * fields kept as raw strings. Several types hold process-wide static lists, and their constructors
 * add each new instance to one of those lists, so creating an object also registers it; nothing
 * here ever removes entries. The jd-prefixed classes share one envelope shape (arr0, arr1, result,
 * msg, arr7) plus a typed arr8 payload. gameid is the only type with behaviour: it caches its icon
 * texture, asks GameWWW for it on first request, and raises the static GameIcoDown event when the
 * download callback reports success.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class dataStore
{
    public const string splitfu = "υσξ";
    public static int kuaiPay = 1;
    public static int manPay = 2;
    public static Color32 Color_Nan = new Color32(0, 0xCF, 0xFE, 0xff);
    public static Color32 Color_Nv = new Color32(0xFE, 0x96, 0xCB, 0xff);
}

public class rankUrl
{
    /// <summary>
    /// Four ConstString label texts in a fixed order, built once when the type is first used.
    /// </summary>
    public static string[] lbVal = { ConstString.Constring.strCoinRank, ConstString.Constring.strVipRank, ConstString.Constring.strMenRank, ConstString.Constring.strCharmRank };
}
public class  MyFriendStore
{
    /// <summary>
    /// Shared friend list, filled by the constructor when it is given idx 0.
    /// </summary>
    public static List<MyFriendStore> myfriendlist = new List<MyFriendStore>();
    /// <summary>
    /// Shared message list, filled by the constructor when it is given idx 1.
    /// </summary>
    public static List<MyFriendStore> myMsgList = new List<MyFriendStore>(); 

    public long charm = 0;
    public int isFriend = 0;
    public long coin = 0;
    public int giftidx = 0;
    public int ismsgread = 0;
    public string nick = string.Empty;
    public string uid = string.Empty;
    public string head = string.Empty;
    public string newhead = string.Empty;
    public string game = "0";
    public string level = "0";
    public string msg = string.Empty;
    public string stime = "0";
    public string time = "0";
    public string uinfo = string.Empty;
    public long MemLv = 1;
    public string sign = string.Empty;
    public int sex=2;
    public string giftautoid = string.Empty;
    public int MsgType = 1;//1 系统 2好友
    /// <summary>
    /// Registers the new instance by idx: 0 appends it to myfriendlist, 1 to myMsgList, and any
    /// other value leaves it in neither list. There is no check for an existing entry with the same
    /// uid, so constructing twice for one friend gives two entries.
    /// </summary>
    public MyFriendStore(int idx)
    {
        if (idx == 0)
            myfriendlist.Add(this);
        else if (idx == 1)
            myMsgList.Add(this);
    }


    /// <summary>
    /// Linear search using an exact, case-sensitive match on uid. Returns the first match in
    /// insertion order, or null when the list is empty or nothing matches.
    /// </summary>
    public static MyFriendStore FindFriend(string uid)
    {
        foreach (MyFriendStore m in myfriendlist)
        {
            if (m.uid == uid)
                return m;
        }
        return null;
    }

}

public class GiftList
{
    public static List<GiftList> giftlist = new List<GiftList>();
    public static List<GiftList> sendlist = new List<GiftList>();
    /// <summary>
    /// issend 1 registers the gift in giftlist; every other value, 0 included, puts it in sendlist.
    /// </summary>
    public GiftList(int issend)
    {
        if (issend == 1)
            giftlist.Add(this);
        else
            sendlist.Add(this);
    }
    //接受的
    public string autoid;
    public string sendt;
    public string toolid;
    public string nick;
    public string Toux;
    public string newhead;
    public string menlv;
    public string t;
    public string msg;
    public string uid;
    public string coin;
    public string charm;
    public int isread;

    //送出的
    public string ToUid;
    public string ToNick;

}
public class SendList
{
    /// <summary>
    /// Starts null; whoever fills this object must assign the list.
    /// </summary>
    public List<SendListItem> sendlist;
}
public class SendListItem
{
    public string sendt;
    public string toolid;
    public string msg;
    public string ToUid;
    public string ToNick;
}
public class giftstore
{
    public static List<giftstore> mygiftstore = new List<giftstore>();

    public ItemSrc itemsrc;
    /// <summary>
    /// Each constructed giftstore is appended to mygiftstore; itemsrc stays null until it is
    /// assigned.
    /// </summary>
    public giftstore()
    {
        mygiftstore.Add(this);
    }
}
public class giftinfo
{
    public string autoid;
    public string senduserid;
    public string toolid;
    public string num;
    public string sendt;
    public string str;
}
public class gift
{
    public string arr0;
    public string arr1;
    public string result;
    public string msg;
    public string arr7;
    public giftinfo[] arr8;
}
//用户信息相关类--start
public class Uinfo
{
    public string uid;
    public string uname;
    public string nick;
    public string sp;
    public string game;
    public string logind;
    public string sex;
    public string head;
    public string credit;
    public string coin1;
    public string coin2;
    public string money;
    public string dsk;
    public string jfen;
    public string dhk;
    public string telphone;
    public string referrer;
    public string impstate;
    public string caoshen;
    public string gm;
    public string fhao;
    public string headindx;
    public string uinfo;
    public string utiger;
    public string viplv;

}
public class jsonarrUinfoType
{
    public string count;
    public Uinfo[] jsonarr;
}
/// <summary>
/// Response envelope whose arr8 holds a count string and the Uinfo array.
/// </summary>
public class jdUinfo
{
    public string arr0;
    public string arr1;
    public string result;
    public string msg;
    public string arr7;
    public jsonarrUinfoType arr8;
}
//用户信息相关类--end


//短信信息相关类--start
public class Msginfo
{
    public string tid;
    public string tcount;
    public string viplv;
    public string fuid;
    public string sms;
    public string stime;
    public string stype;
    public string otime;
    public string gm;
    public string fhao;
    public string read;
}
public class jsonarrMsginfoType
{
    public string count;
    public Msginfo[] jsonarr;
}
public class jdMsginfo
{
    public string arr0;
    public string arr1;
    public string result;
    public string msg;
    public string arr7;
    public jsonarrMsginfoType arr8;
}
//短信信息相关类--end

//与某人的对话相关类--start
public class Smsdetail
{
    public string fuid;
    /// <summary>
    /// Starts as an empty list, so messages can be added without a null check.
    /// </summary>
    public List<smstotime> msgs = new List<smstotime>();
}
public class smstotime
{
    public string msg;
    public string ToOrRecive;
    public string stime;
}
//与某人的对话相关类--end




//根据多个uid取得多个用户信息 相关类--start



public class jdUidinfor
{
    public string arr0;
    public string arr1;
    public string result;
    public string msg;
    public string arr7;
    public Uinfo[] arr8;
}
//根据多个uid取得多个用户信息 相关类--end
//根据uid取得用户信息 相关类--start
public class jdUserUnit
{
    public string arr0;
    public string arr1;
    public string result;
    public string msg;
    public string arr7;
    public Uinfo arr8;
}
//根据uid取得用户信息 相关类--end

public class GamelistRoot
{
    public string logourl;
    public string logostr;
    public List<gameid> Gamelist = new List<gameid>();
    /// <summary>
    /// Compares each entry's string id with id.ToString(), so an entry stored as "07" would not
    /// match 7. Returns the first match, or null.
    /// </summary>
    public gameid FindGameByID(int id)
    {
        for(int i=0;i<Gamelist.Count;i++)
        {
            if (Gamelist[i].id == id.ToString())
                return Gamelist[i];
        }
        return null;
    }
}
public class gameid
{
    public string id;
    public string name;
    public string ico;
    public int num;
    public string state;
    /// <summary>
    /// Keeps the cached texture out of XML serialization.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    private Texture2D Texture = null;

    /// <summary>
    /// Raised with the gameid whose icon has just arrived through GetimgCallback. It is static, so
    /// subscribers outlive any one instance and hear about every game.
    /// </summary>
    public static event DownGameIcoCallBack GameIcoDown;

    /// <summary>
    /// Returns the cached texture. On the first call it requests the texture from GameWWW, using
    /// ImgDataPath+ico as the local path and URL_GameIco+ico as the URL. A non-null result is
    /// cached at once. A null result leaves the cache empty, and the caller gets null until
    /// GetimgCallback fills it; every call made while the cache is empty sends another request.
    /// </summary>
    public Texture2D GetGameIco()
    {
        if (Texture == null)
        {
            string url = GameConfig.URL_GameIco + ico;
            string localPath = GameConfig.ImgDataPath + ico;

            Texture2D tex = GameWWW.GetTexture(localPath, url, null, GetimgCallback);
            if (tex != null)
            {
                Texture = tex;   
            }
            
        }
        return Texture;
    }

    /// <summary>
    /// Sets the cache directly, skipping the download and without raising GameIcoDown.
    /// </summary>
    public void SetGameIco(Texture2D Tex)
    {
        Texture = Tex;
    }

    /// <summary>
    /// Only ret 0 counts as success: the texture is cached and GameIcoDown is raised. Any other ret
    /// is ignored and the cache stays as it was.
    /// </summary>
    private void GetimgCallback(int ret, Texture2D Tex, System.Object arg)
    {
        if (ret == 0)
        {
            Texture = Tex;
            if (GameIcoDown != null)
            {
                GameIcoDown(this);
            }   
        }
    }

}
public class gameitem
{
    public int id;
    public int num;
    public gameid item;
}
public class money
{
    /// <summary>
    /// Every money instance is appended here by its constructor.
    /// </summary>
    public static List<money> myPaylist = new List<money>();
    public int m;


    public int rmb;
    public string lddes;
    public int pic;
    public long ldval;
    public int ldtype;


    public string vip;

    public string giftbag;

    public string cid;
    public string pid;
    public string shopid;
    public string desc;
    public int souccs;
    public money()
    {
        myPaylist.Add(this);
    }

}
public class smoney
{
    public static List<smoney> mysmoneylist = new List<smoney>();
    public int rmb;
    public string st;
    public string kefu;
    public long coin;
    public string coindes;
    public int cointype;
    public int idx;
    public string val;
    public string val2;
    public int sb;

    /// <summary>
    /// Every smoney instance is appended to mysmoneylist when it is constructed.
    /// </summary>
    public smoney()
    {
        mysmoneylist.Add(this);
    }
}

public class giftrec
{
    public string id;
    public string num;
}
public class ChongZhiTemp
{
    /// <summary>
    /// Single shared instance created when the type is first used; Toval starts at 0.
    /// </summary>
    public static ChongZhiTemp chongzhitemp = new ChongZhiTemp();
    public string Gift;
    public string Tip;
    public string Tip2;
    public long Toval = 0;
}
public class map
{
    public string sp;
    public string imei;
    public string vgameid;
    public string type;
    public string vcode;
    public string yys;
}
public class BaseJsonObj
{
    /// <summary>
    /// The four envelope fields that the jd classes also declare, without arr7 and arr8.
    /// </summary>
    public string arr0;
    public string arr1;
    public string result;
    public string msg;
}
