using System.Collections.Generic;

/// <summary>
/// 座位上的玩家(Desk.Players[i]), 登录和消息处理填写其字段
/// </summary>
public class Player
{
    public int Uid;
    /// <summary>
    /// Alias of Uid; both names read and write the same field.
    /// </summary>
    public int m_Uid            //同 Uid
    {
        get { return Uid; }
        set { Uid = value; }
    }
    public string Nick = string.Empty;
    public string pwdMd5 = string.Empty;
    public int sp;
    public int VipLevel;        //VIP 积分
    public Vip VipInfo;         //当前 VIP 等级
    public int KingHuKG;        //王胡连胜次数
    public int LoginDay;        //连续登录天数
    public int PlayerIndex;     //在 Desk.Players 中的位置, 0 为自己
    public int State;           //游戏状态, 0 空闲
    public bool IsReConnect;    //断线重回游戏中
    public int SoundID;         //语音套
    public int Usex;            //性别
    public byte Siteid;         //服务器座位号
    public bool Enable;         //座位上有玩家
    public string HeadImgName = string.Empty;   //自带头像名
    public string Newhead = string.Empty;       //上传头像的地址
    public int MotoringID;      //座驾, 0 没有
    public int GameWinNum;
    public int GameLoseNum;
    public string Autograph = string.Empty;     //签名
    public int MeiliLevel;      //魅力等级

    /// <summary>
    /// Indexed 0 to 7 by the cointype argument of UpdatePlayerCoin.
    /// </summary>
    public long m_Coin0;        //金币
    public long m_Coin1;        //赖豆
    public long m_Coin2;
    public long m_Coin3;        //魅力
    public long m_Coin4;
    public long m_Coin5;        //兑换券
    public long m_Coin6;        //VIP经验
    public long m_Coin7;

    public PlayerBag Bag = new PlayerBag();
    public PlayerTask Task = new PlayerTask();
    public List<achieve> AchieveList = new List<achieve>();

    /// <summary>
    /// 成就进度, 没有时为 0
    /// </summary>
    public achieve GetAchieveByID(int id)
    {
        // A missing id gets a new entry with only id set, kept in the list, so repeated lookups
        // return the same object and each new id grows the list by one.
        achieve a = AchieveList.Find(item => item.id == id);
        if (a == null)
        {
            a = new achieve() { id = id };
            AchieveList.Add(a);
        }
        return a;
    }

    /// <summary>
    /// 货币 cointype 加上 delta, 并以 type(TaskVal)通知玩家数据变化
    /// </summary>
    public void UpdatePlayerCoin(int cointype, long delta, int type)
    {
        // An unknown cointype changes no balance, but the change notice below still fires.
        switch (cointype)
        {
            case 0: m_Coin0 += delta; break;
            case 1: m_Coin1 += delta; break;
            case 2: m_Coin2 += delta; break;
            case 3: m_Coin3 += delta; break;
            case 4: m_Coin4 += delta; break;
            case 5: m_Coin5 += delta; break;
            case 6: m_Coin6 += delta; break;
            case 7: m_Coin7 += delta; break;
        }
        // Notifies on every call, even when delta is 0.
        Desk.PlayerChange(this, type);
    }
}
