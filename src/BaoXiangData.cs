/*
 * Plain classes that LitJson fills from the server's JSON replies. Each Ret class wraps a data
 * object, which holds either a list or a single record. BaoXiangManager matches a BaoXiangBoxInfo
 * to the current room through roomid. It reads val1 of a BaoXiangJdConf as the progress target,
 * and treats a BaoXiangUserJd num1 of zero as having no claims left.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class BaoXiangBoxInfoRet
{
    public BaoXiangBoxInfoList data;
}

public class BaoXiangBoxInfoList
{
    public List<BaoXiangBoxInfo> list;
}

public class BaoXiangBoxInfo //宝箱
{
    public int id;
    public string name;
    public int type;
    public int count;
    public int reset;
    public int retime;
    public int stime; //活动开始时间
    public int etime;
    public int state;
    public int group1;
    public int group2;
    public int group3;
    public string icon;
    /// <summary>
    /// Compared with the current room's RoomIndex to pick the box for that room.
    /// </summary>
    public int roomid;
}

public class BaoXiangJdConfRet
{
    public BaoXiangJdConfList data;
}

public class BaoXiangJdConfList
{
    public List<BaoXiangJdConf> list;
}
public class BaoXiangJdConf //进度配置
{
    public int id;
    public int group;
    public int val1;
    public int val2;
}

public class BaoXiangUserJdRet
{
    public BaoXiangUserJdData data;
}

public class BaoXiangUserJdData
{
    public BaoXiangUserJd jd;
}

public class BaoXiangUserJd //getUserJd  宝箱进度获取
{
    public int uid;
    public int boxid;
    public int val; //当前进度
    /// <summary>
    /// Zero means no claims are left; any other value is used as the id of the progress config
    /// inside the box's group3.
    /// </summary>
    public int num1;
    public int num2; // 可刷新次数
    public int time; // 上次刷新时间
    public int vtime; // 重置时间
    public int id;
}

public class BaoXiangBoxPrizeRet
{
    public BaoXiangBoxPrizeData data;
}
public class BaoXiangBoxPrizeData
{
    public List<BaoXiangBoxPrize> list;
    public BaoXiangBoxPrizeCost cost;
}
public class BaoXiangBoxPrize //宝箱奖励
{
    public int id;
    public int group;
    public int item;
    public int val;
    public int gtype;
    public int boxtype;
}
public class BaoXiangBoxPrizeCost
{
    public int item;
    public int val;
}

public class BaoXiangRewardRet
{
    public BaoXiangRewardData data;
}

public class BaoXiangRewardData
{
    /// <summary>
    /// Despite its name, this is a single prize record, not a list.
    /// </summary>
    public BaoXiangBoxPrize list;
    public BaoXiangUserJd jd;
}

public class BaoXiangRefreshRet
{
    public BaoXiangBoxPrizeData data;
}
