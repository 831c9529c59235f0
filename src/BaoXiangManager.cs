/*
 * A lazily created singleton that loads box data over HTTP, keeps it in public fields, and drives
 * the icon and window. Its constructor subscribes to two message events, and each event starts
 * initIcon. initIcon waits until the box info and progress config requested by Init have arrived,
 * then requests the user's progress and the prizes for the box whose roomid matches the current
 * room. The progress and reward callbacks replace UserJd, recompute Done and Need, and refresh the
 * icon. Most requests carry a busy flag that drops repeat calls while one is pending.
 */
using System.Collections;
using UnityEngine;

public class BaoXiangManager
{
    private static BaoXiangManager _instance = null;

    /// <summary>
    /// The first access builds the instance and therefore makes the event subscriptions, so nothing
    /// reacts to messages before Self has been touched once.
    /// </summary>
    public static BaoXiangManager Self
    {
        get
        {
            if (_instance == null)
            {
                _instance = new BaoXiangManager();
            }
            return _instance;
        }
    }

    private static BaoXiangIcon _Icon;
    /// <summary>
    /// Unity's overloaded null check treats a destroyed icon as null, so a destroyed icon is
    /// instantiated again from the prefab on the next access.
    /// </summary>
    public BaoXiangIcon Icon
    {
        get
        {
            if (_Icon == null)
            {
                GameObject go = Object.Instantiate(Resources.Load("UIPrefabs/BaoXiangIcon")) as GameObject;
                _Icon = go.GetComponent<BaoXiangIcon>();
            }
            return _Icon;
        }
    }

    private static UIFrmBaoXiang _Frm;
    public UIFrmBaoXiang Frm
    {
        get
        {
            if (_Frm == null)
            {
                GameObject go = Object.Instantiate(Resources.Load("UIPrefabs/UIFrmBaoXiang")) as GameObject;
                _Frm = go.GetComponent<UIFrmBaoXiang>();
            }
            return _Frm;
        }
    }

    // 宝箱信息列表
    public System.Collections.Generic.List<BaoXiangBoxInfo> BoxInfoList = new System.Collections.Generic.List<BaoXiangBoxInfo>();
    // 宝箱进度表
    public System.Collections.Generic.List<BaoXiangJdConf> JdConfList = new System.Collections.Generic.List<BaoXiangJdConf>();
    // 宝箱奖励数据
    public BaoXiangBoxPrizeData BoxPrizeData;
    // 宝箱进度信息
    public BaoXiangUserJd UserJd;

    /// <summary>
    /// Written only by SetDoneNeed and read by BaoXiangIcon.Show.
    /// </summary>
    public int Done = 0;
    public int Need = 0;

    public bool IsInited
    {
        get
        {
            // initIcon keeps retrying until this holds; an empty list from the server counts as
            // not loaded.
            return BoxInfoList != null && BoxInfoList.Count > 0 && JdConfList != null && JdConfList.Count > 0;
        }
    }

    public bool IsOverMaxTime
    {
        get
        {
            return UserJd != null && UserJd.num1 == 0;
        }
    }

    private BaoXiangManager()
    {
        MessageLogic.event_DecodeMsg_2_11 += MessageLogic_event_DecodeMsg_2_11;
        MessageLogic.event_DecodeMsg_2_99 += MessageLogic_event_DecodeMsg_2_99;
    }

    public void Init()
    {
        getBoxInfo();
        getJdConf();
    }

    public void SetParent(Transform parent)
    {
        Icon.SetParent(parent);
        Frm.SetParent(parent);
    }

    private void SetDoneNeed()
    {
        if (IsOverMaxTime)
        {
            Need = Done = 0;
        }
        else
        {
            // For example, num1 = 2 selects the config with id 2 in group3 of the current box; if
            // its val1 is 5 and UserJd.val is 7, Need becomes 5 and Done is capped at 5.
            BaoXiangJdConf conf = Self.getJdConfById(UserJd.num1);
            Need = conf.val1;
            Done = Mathf.Min(UserJd.val, Need);
        }
    }

    private bool isReqBoxInfo = false;
    public void getBoxInfo()
    {
        // A call made while the previous request is pending is dropped, not queued.
        if (isReqBoxInfo) return;
        isReqBoxInfo = true;
        ApiWWW.request("BaoXiang", "getBoxInfo", null, null, getBoxInfoCallback);
    }

    private void getBoxInfoCallback(int status, string msg, object arg, string text)
    {
        isReqBoxInfo = false;
        BaoXiangBoxInfoRet ret = new BaoXiangBoxInfoRet();
        try
        {
            // On an error status, an empty body or a reply without a list, BoxInfoList keeps its
            // previous contents.
            if (status == 0 && text != string.Empty)
            {
                ret = LitJson.JsonMapper.ToObject<BaoXiangBoxInfoRet>(text);
				if (ret.data != null && ret.data.list != null)
				{
					BoxInfoList = ret.data.list;
				}
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError("BaoXiangManager.getBoxInfoCallback: StackTrace=" + e.StackTrace + ", Message=" + e.Message);
        }
    }

    private bool isReqJdConf = false;
    public void getJdConf()
    {
        if (isReqJdConf) return;
        isReqJdConf = true;
        ApiWWW.request("BaoXiang", "getJdConf", null, null, getJdConfCallback);
    }

    private void getJdConfCallback(int status, string msg, object arg, string text)
    {
        isReqJdConf = false;
        BaoXiangJdConfRet ret = new BaoXiangJdConfRet();
        try
        {
            if (status == 0 && text != string.Empty)
            {
                ret = LitJson.JsonMapper.ToObject<BaoXiangJdConfRet>(text);
				if (ret.data != null && ret.data.list != null)
				{
					JdConfList = ret.data.list;
				}
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError("BaoXiangManager.getJdConfCallback: StackTrace=" + e.StackTrace + ", Message=" + e.Message);
        }
    }

    private bool isReqUserJd = false;
    public void getUserJd(int type)
    {
        BaoXiangBoxInfo info = getBoxInfoCurRoom();
        // When the current room has no box, no request is sent and the busy flag stays clear.
        if (isReqUserJd || info == null) return;
        isReqUserJd = true;
        var pars = new System.Collections.Generic.Dictionary<string, string>()
        {
            { "boxid", info.id.ToString() }
        };
        ApiWWW.request("BaoXiang", "getUserJd", pars, null, getUserJdCallback);
    }

    private void getUserJdCallback(int status, string msg, object arg, string text)
    {
        isReqUserJd = false;
        BaoXiangUserJdRet ret = new BaoXiangUserJdRet();
        try
        {
            // An error status is turned into an exception so it reaches the same log path; UserJd
            // and the icon stay unchanged.
            if (status != 0 || text == string.Empty) throw new System.Exception(msg);
			
            ret = LitJson.JsonMapper.ToObject<BaoXiangUserJdRet>(text);
			UserJd = ret.data.jd;
            SetDoneNeed();
            Icon.Show();
        }
        catch (System.Exception e)
        {
            Debug.LogError("BaoXiangManager.getUserJdCallback: StackTrace=" + e.StackTrace + ", Message=" + e.Message);
        }
    }

    private bool isReqBoxPrize = false;
    public void getBoxPrize(bool isShow)
    {
        BaoXiangBoxInfo info = getBoxInfoCurRoom();
        if (isReqBoxPrize || info == null) return;
        isReqBoxPrize = true;
        var pars = new System.Collections.Generic.Dictionary<string, string>()
        {
            { "boxid", info.id.ToString() }
        };
        // isShow travels as the request argument and comes back as arg in the callback.
        ApiWWW.request("BaoXiang", "getBoxPrize", pars, isShow, getBoxPrizeCallback);
    }

    public void getBoxPrizeCallback(int status, string msg, object arg, string text)
    {
        isReqBoxPrize = false;
        BaoXiangBoxPrizeRet ret = new BaoXiangBoxPrizeRet();
        try
        {
            if (status != 0 || text == string.Empty) throw new System.Exception(msg);
            ret = LitJson.JsonMapper.ToObject<BaoXiangBoxPrizeRet>(text);
			if (ret.data != null)
			{
				BoxPrizeData = ret.data;
				// Frm.ShowCallback runs only when the caller asked for it; initIcon passes false
				// and only preloads the data.
				if ((bool)arg)
				{
					Frm.ShowCallback();
				}
			}
        }
        catch (System.Exception e)
        {
            Debug.LogError("BaoXiangManager.getBoxPrizeCallback: StackTrace=" + e.StackTrace + ", Message=" + e.Message);
        }
    }

    private bool isReqGetReward = false;
    public bool IsReqGetReward
    {
        get
        {
            return isReqGetReward;
        }
        set
        {
            isReqGetReward = value;
        }
    }
    public void getReward(int idx)
    {
        BaoXiangBoxInfo info = getBoxInfoCurRoom();
        if (isReqGetReward || info == null) return;
        isReqGetReward = true;
        var pars = new System.Collections.Generic.Dictionary<string, string>()
        {
            { "boxid", info.id.ToString() }
        };
        // idx is passed through so the callback can tell the window which slot the reward belongs
        // to.
        ApiWWW.request("BaoXiang", "getReward", pars, idx, getRewardCallback);
    }

    /// <summary>
    /// isReqGetReward is cleared only on failure; after a success it stays set until a caller
    /// resets it through IsReqGetReward.
    /// </summary>
    private void getRewardCallback(int status, string msg, object arg, string text)
    {
        BaoXiangRewardRet ret = new BaoXiangRewardRet();
        try
        {
            if (status != 0 || text == string.Empty) throw new System.Exception(msg);
            ret = LitJson.JsonMapper.ToObject<BaoXiangRewardRet>(text);
			UserJd = ret.data.jd;
            SetDoneNeed();
            Icon.Show();

			// The window is told about the reward only after the progress fields and the icon have
			// been updated.
			Frm.ShowReward((int)arg, ret.data.list);
        }
        catch (System.Exception e)
        {
            isReqGetReward = false;
            Debug.LogError("BaoXiangManager.getRewardCallback: StackTrace=" + e.StackTrace + ", Message=" + e.Message);
        }
    }

    /// <summary>
    /// Unlike the other requests, this one has no busy flag, so every call sends a request.
    /// </summary>
    public void refresh()
    {
        BaoXiangBoxInfo info = getBoxInfoCurRoom();
        var pars = new System.Collections.Generic.Dictionary<string, string>()
        {
            { "boxid", info.id.ToString() }
        };
        ApiWWW.request("BaoXiang", "refresh", pars, null, refreshCallback);
    }

    private void refreshCallback(int status, string msg, object arg, string text)
    {
        BaoXiangRefreshRet ret = new BaoXiangRefreshRet();
        try
        {
            if (status == 0 && text != string.Empty)
            {
                ret = LitJson.JsonMapper.ToObject<BaoXiangRefreshRet>(text);
                if (ret.data != null)
                {
                    BoxPrizeData = ret.data;
                }
            }
        }
        catch (System.Exception e)
        {
            // A parse failure is reported to the window as status 1 with a fixed message; a server
            // error status passes through unchanged, and the window is called in every case.
            status = 1;
            msg = "宝箱刷新失败。";
            Debug.LogError("BaoXiangManager.refreshCallback: StackTrace=" + e.StackTrace + ", Message=" + e.Message);
        }
        Frm.RefreshCallback(status, msg, arg);
    }

    /// <summary>
    /// 获取当前房间的宝箱信息
    /// </summary>
    /// <returns></returns>
    public BaoXiangBoxInfo getBoxInfoCurRoom()
    {
        RoomType currRoomType = Room.GetCurrRoomType();
        if (currRoomType == null) return null;
        var roomid = currRoomType.RoomIndex;

        // The first box whose roomid equals the room index wins, so a duplicate roomid hides any
        // later entries.
        foreach (BaoXiangBoxInfo info in BoxInfoList)
        {
            if (info.roomid == roomid)
            {
                return info;
            }
        }
        return null;
    }

    public BaoXiangBoxInfo getBoxInfoById(int id)
    {
        foreach (BaoXiangBoxInfo info in BoxInfoList)
        {
            if (info.id == id)
            {
                return info;
            }
        }
        return null;
    }

    public BaoXiangJdConf getJdConfByIdAndGroup(int id, int group)
    {
        // A config matches only when both its id and its group match.
        foreach (BaoXiangJdConf info in JdConfList)
        {
            if (info.group == group && info.id == id)
            {
                return info;
            }
        }
        return null;
    }

    /// <summary>
    /// Looks up id in the current room box's group3; throws when the box is null.
    /// </summary>
    public BaoXiangJdConf getJdConfById(int id)
    {
        BaoXiangBoxInfo info = getBoxInfoCurRoom();
        return getJdConfByIdAndGroup(id, info.group3);
    }

    public void MessageLogic_event_DecodeMsg_2_11(int ret, int opt, CurrRoomInfo roomInfo, string desc)
    {
        if (ret == 1 && opt == 1)//登录成功
        {
            // The coroutine runs on UIManage because this class is not a MonoBehaviour.
            UIManage.Self.StartCoroutine(initIcon(1));
        }
    }

    public void MessageLogic_event_DecodeMsg_2_99()
    {
        UIManage.Self.StartCoroutine(initIcon(2));
    }

    int initIconTryTime = 0;
    /// <summary>
    /// Each attempt waits 0.5 s. If the data is still missing, a fresh coroutine is started, up to
    /// 10 times, so about 11 attempts over roughly 5.5 s. After that the counter resets and the
    /// chain gives up. Both event types share one counter.
    /// </summary>
    IEnumerator initIcon(int type)
    {
        yield return new WaitForSeconds(0.5f);
        Debug.LogFormat("BaoXiangManager.initIcon: type={0}, IsInited={1}, initIconTryTime={2}", type, IsInited, initIconTryTime);
        // 如果还没获取宝箱基础数据，则等一会再获取
        if (IsInited)
        {
            initIconTryTime = 0;
            //获取宝箱进度信息
            getUserJd(type);
            //获取宝箱奖励信息
            getBoxPrize(false);
        }
        else if (++initIconTryTime <= 10)
        {
            UIManage.Self.StartCoroutine(initIcon(type));
        }
        else
        {
            initIconTryTime = 0;
        }
    }
}
