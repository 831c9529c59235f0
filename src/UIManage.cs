/*
 * Acts as the hub of the game's interface: one instance becomes the shared singleton, creates each
 * form on first request and caches it under its type name, and parents it under a root transform.
 * In Awake it subscribes handlers to static MessageLogic and Desk events, so server messages turn
 * into tips, coin updates, queued prize popups, task reports and scene changes. The currScene
 * field tracks whether the player is in the hall or in a game, and it decides what Escape, a login
 * result or a finished ad download does. On non-Windows platforms it calls static methods on an
 * Android Java class for scene events, balances, web pages and payments. A payment first needs the
 * pay configuration, and LoadPayInfoState reaching 10 records that it has loaded.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using System;
using SevenZip;



public class UIManage : MonoBehaviour
{
    /// <summary>
    /// Holds the last ad response that parsed to a non-null object. askAdsInfo stores it even when
    /// its status is not "0", so it can be set while no ad is shown.
    /// </summary>
    public static JsonAdsInfo gameAdInfo = null;
    /// <summary>
    /// Set to inHall in Awake and LeaveGame and to inGame when the game scene is entered. The
    /// Escape, login and ad handlers read it.
    /// </summary>
    private int currScene; //0  在大厅， 1  游戏中
    /// <summary>
    /// Stays 0 until a pay configuration download succeeds, then becomes 10. Pay_BuyItem pays at
    /// once only when it equals 10.
    /// </summary>
    public int LoadPayInfoState = 0;
    public int CurrScene
    {
        get { return currScene; }
    }
    /// <summary>
    /// Caches forms by the full type name from typeof(T).ToString(), so each form type maps to
    /// exactly one instance. An entry can turn null when its Unity object has been destroyed.
    /// </summary>
    Dictionary<string, UIFrmBase> dicFrmArr = new Dictionary<string, UIFrmBase>();
    /// <summary>
    /// Handles three cases. A missing key loads the form, parents it under root and adds it. An
    /// entry that is present but null (a destroyed Unity object compares equal to null) is reloaded
    /// and replaced in place. Otherwise the cached form is returned. Any call can therefore create
    /// a form as a side effect.
    /// </summary>
    public T GetFrm<T>() where T : UIFrmBase
    {
        string key = typeof(T).ToString();
        if (!dicFrmArr.ContainsKey(key))
        {
            T tmpT = ResHelper.Self.LoadUIFrm<T>(key);
            tmpT.SetParent(root);
            dicFrmArr.Add(key, tmpT);

            return tmpT;
        }
        else if (dicFrmArr[key] == null)
        {
            T tmpT = ResHelper.Self.LoadUIFrm<T>(key);
            tmpT.SetParent(root);
            dicFrmArr[key] = tmpT;

            return tmpT;
        }

        return dicFrmArr[key] as T;
    }
    /// <summary>
    /// Reports a form's state without creating it: a missing or null entry gives None, otherwise
    /// the form's Visible flag picks Visible or Hide. Callers use it to refresh a form only when it
    /// is open, which avoids the lazy load that GetFrm would trigger.
    /// </summary>
    public int GetFrmState<T>() where T : UIFrmBase
    {
        string key = typeof(T).ToString();
        if (!dicFrmArr.ContainsKey(key))
        {
            return (int)UIFrmHide.None;
        }
        else if (dicFrmArr[key] == null)
        {
            return (int)UIFrmHide.None;
        }
        else if (dicFrmArr[key].Visible)
        {
            return (int)UIFrmHide.Visible;
        }
        else
        {
            return (int)UIFrmHide.Hide;
        }
    }
    /// <summary>
    /// Parent transform for every form created by GetFrm. Awake scales it down on screens close to
    /// 4:3.
    /// </summary>
    [SerializeField]
    Transform root;

    /// <summary>
    /// Assigned only when still null, so the first instance to run Awake stays the singleton for
    /// Self.
    /// </summary>
    static UIManage self;
    public static UIManage Self
    {
        get { return self; }
    }

    /// <summary>
    /// Filled by the 2_50 handler while a game runs. It is handed to UIPrizeItem and cleared when
    /// the game state reaches GS_DISPATCH_FINISH.
    /// </summary>
    private List<PrizeItemStuct> m_PrizeList = new List<PrizeItemStuct>();
    /// <summary>
    /// Set by message 2_2. When the socket closes with type 2, this flag picks which dialog
    /// appears, and it is reset on that path.
    /// </summary>
    bool IsRecv2_2 = false;
    /// <summary>
    /// Gift data read by the 3_8 and Escape handlers. This class never assigns the field itself; it
    /// only clears arr11 and arr12.
    /// </summary>
    public Json_GetPrize_LoginPrize LibaoVal;
    void Awake()
    {
        if (self == null)
        {
            self = this;
        }

        // Converts the screen width to its value at a height of 480, plus one. For 1920x1080 that
        // is 1920*480/1080 = 853.33, giving 853 + 1 = 854. For 1024x768 it is 640 + 1 = 641.
        UIFrmBase.normalScreenWidth = (int)((Screen.width * 480.0f) / Screen.height) + 1;
        // A result within 10 of 640 (roughly 4:3) switches to an 800x600 layout and shrinks root
        // to 0.8. For example, 641 gives |641 - 640| = 1 < 10.
        if (Mathf.Abs(UIFrmBase.normalScreenWidth - 640) < 10)
        {
            UIFrmBase.normalScreenWidth = 800;
            UIFrmBase.normalScreenHeight = 600;
            root.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }

        // Runs before the first form is created on the next line.
        GameString.Init();

        // The background form is created and shown first, so it covers the screen during the
        // config check and login that follow.
        GetFrm<UIFrmBG>().Show(true);

        // The config-check events show and hide the version-check tip.
        MessageLogic.event_beginCheckconfig += new Event_Arg(MessageLogic_event_beginCheckconfig);
        MessageLogic.event_FinishCheckconfig += new Event_Arg(MessageLogic_event_FinishCheckconfig);

        // Login lifecycle events: the logging-in tip, the login result, the entry into the game
        // service, connection failure and socket close.
        MessageLogic.event_BeginLogin += new Event_BeginLogin(MessageLogic_event_BeginLogin);
        MessageLogic.event_Login += new Event_Login(MessageLogic_event_Login);
        MessageLogic.event_LoginGame += new Event_LoginGame(MessageLogic_event_LoginGame);
        MessageLogic.event_ConnectResult += new Event_ConnectResult(MessageLogic_event_ConnectResult);
        MessageLogic.event_Socket_Close += new Event_Socket_Close(MessageLogic_event_Socket_Close);

        // Handlers for decoded server messages, named by their message ids.
        MessageLogic.event_DecodeMsg_2_2 += new Event_DecodeMsg_2_2(MessageLogic_event_DecodeMsg_2_2);
        MessageLogic.event_DecodeMsg_2_31 += new Event_DecodeMsg_2_31(MessageLogic_event_DecodeMsg_2_31);
        MessageLogic.event_DecodeMsg_2_11 += new Event_DecodeMsg_2_11(MessageLogic_event_DecodeMsg_2_11);
        MessageLogic.event_InputMoney += new Event_InputMoney(MessageLogic_event_InputMoney);
        MessageLogic.event_KeyCode += new Event_KeyCode(MessageLogic_event_KeyCode);

        MessageLogic.event_DecodeMsg_2_99 += new Event_void(MessageLogic_event_DecodeMsg_2_99);
        MessageLogic.event_DecodeMsg_3_11 += new Event_DecodeMsg_3_11(MessageLogic_event_DecodeMsg_3_11);
        MessageLogic.event_DecodeMsg_2_74 += new Event_DecodeMsg_2_74(MessageLogic_event_DecodeMsg_2_74);
        MessageLogic.event_DecodeMsg_2_30 += new Event_DecodeMsg_2_30(MessageLogic_event_DecodeMsg_2_30);
        MessageLogic.event_DecodeMsg_2_50 += new Event_DecodeMsg_2_50(MessageLogic_event_DecodeMsg_2_50);
        MessageLogic.event_GameState += new Event_GameState(MessageLogic_event_GameState);

        MessageLogic.event_GetUserInfo_Finish += new Event_GetUserInfo_Finish(MessageLogic_event_GetUserInfo_Finish);
        // Changes to the local player drive task reports and the balance sync with Android.
        Desk.event_DeskPlayerChangeInfo += new Event_Player_Change(Desk_event_DeskPlayerChangeInfo);

        MessageLogic.event_DecodeMsg_3_8 += new Event_DecodeMsg_3_8(MessageLogic_event_DecodeMsg_3_8);

        MessageLogic.event_DecodeMsg_2_77 += new Event_DecodeMsg_2_77(MessageLogic_event_DecodeMsg_2_77);

        // The client starts in the hall; EnterRoom, loadGame and LoadGameReconnect later switch it
        // to inGame.
        currScene = (int)RoomCutScene.inHall;
    }

    /// <summary>
    /// Looks up the gift whose id matches the message id: arr11 first, then arr12, then the arr13
    /// list. If arr11 matched it is cleared; if arr12 matched it is cleared; an arr13 match clears
    /// nothing.
    /// </summary>
    void MessageLogic_event_DecodeMsg_3_8(int type, int id, int num)
    {
        // Gift ids are strings, so the numeric id is converted once for each comparison below.
        string sid = id.ToString();
        Login_InputInfo tmpLibao = null;
        bool isRemove1 = false;
        if (LibaoVal.arr11 != null && sid == LibaoVal.arr11.id)
        {
            isRemove1 = true;
            tmpLibao = LibaoVal.arr11;
        }
        else if (LibaoVal.arr12 != null && sid == LibaoVal.arr12.id)
        {
            tmpLibao = LibaoVal.arr12;
        }
        else if (LibaoVal.arr13 != null)
        {
            foreach (Login_InputInfo lib in LibaoVal.arr13)
            {
                if (sid == lib.id)
                {
                    tmpLibao = lib;
                    break;
                }
            }
        }

        if (tmpLibao != null)
        {
            Debug.Log("UIManage.MessageLogic_event_DecodeMsg_3_8");

            // isRemove1 marks an arr11 match. A reference comparison with arr12 then tells an
            // arr12 match apart from an arr13 match, and only the first two are cleared.
            if (isRemove1)
            {
                LibaoVal.arr11 = null;
            }
            else if (tmpLibao == LibaoVal.arr12)
            {
                LibaoVal.arr12 = null;
            }
        }
    }

    /// <summary>
    /// On ret 1 the local player pays coinval of one coin type and receives revcoinVal of another.
    /// For example, cointype 0 with coinval 100 and revcointype 5 with revcoinVal 3 lowers coin 0
    /// by 100 and raises coin 5 by 3.
    /// </summary>
    void MessageLogic_event_DecodeMsg_2_77(int ret, int cointype, int coinval, int revcointype, long revcoinVal, int len, string desc)
    {
        if (ret == 1)
        {
            Desk.Players[0].UpdatePlayerCoin(cointype, -coinval, 1);
            Desk.Players[0].UpdatePlayerCoin(revcointype, revcoinVal, 1);
        }
    }

    /// <summary>
    /// Opens the login path only when the test login flag is set; otherwise finishing the user info
    /// does nothing here.
    /// </summary>
    void MessageLogic_event_GetUserInfo_Finish(int Result, string userid, string pwd, string nick, int sp)
    {
        if (GameConfig.Test_ShowLogin)
        {
            ShowLogin();
        }
    }

    /// <summary>
    /// Reacts only to the local player (index 0). Type 23 reports the VIP task when the VIP level
    /// is above zero and always reports the BuyKingHu task. Buy, recharge and cost changes push the
    /// new balances to Android.
    /// </summary>
    void Desk_event_DeskPlayerChangeInfo(Player p, int type)
    {
        if (p.PlayerIndex == 0)
        {
            switch (type)
            {
                case 23:
                    if (p.VipInfo != null && p.VipInfo.VipLevel > 0)
                    {
                        DoTask2Server((int)TaskType.SelVip, (int)Task.State.Finished);
                    }
                    DoTask2Server((int)TaskType.BuyKingHu, (int)Task.State.Finished);
                    break;
                case (int)TaskVal.pBuyItem:
                case (int)TaskVal.pChongZhi:
                case (int)TaskVal.pCost:
                    SendUserMoney();
                    break;
            }
        }
    }

    /// <summary>
    /// Prize popups queued during play are held back until dealing finishes. The list is cleared
    /// even when it was empty.
    /// </summary>
    void MessageLogic_event_GameState(int state)
    {
        if (state == (int)GameState.GS_DISPATCH_FINISH)
        {
            if (m_PrizeList.Count > 0)
            {
                UIPrizeItem.AddPrizeItem(m_PrizeList);
            }
            m_PrizeList.Clear();
        }
    }

    /// <summary>
    /// Types up to 2 are ignored. Otherwise the first entry with a positive coinNum adds one prize
    /// item, built from the achievement config for id = type at the player's current value, and the
    /// loop then breaks. A message therefore queues at most one item.
    /// </summary>
    void MessageLogic_event_DecodeMsg_2_50(int type, List<MatchCoin> list)
    {
        if (type <= 2)
        {
            return;
        }

        foreach (MatchCoin info in list)
        {
            if (info.coinNum > 0)
            {
                achieve tmpach = Desk.Players[0].GetAchieveByID(type);
                AchieveType  achType = AchieveConfig.GetAchieveType(new achieve() { id = type, val = tmpach.val });
                PrizeItemStuct pis = new PrizeItemStuct();
                pis.title = achType.strName;
                // Joins the prize amount with the coin name indexed by the prize type, for example
                // 500 followed by that coin's name.
                pis.desc = achType.PrizeVal + ConstString.CoinName[(int)achType.PrizeType];
                pis.Txt = GameWWW.GetCoinTexture(achType.PrizeType);
                m_PrizeList.Add(pis);
                break;
            }
        }
    }

    void MessageLogic_event_DecodeMsg_2_2()
    {
        IsRecv2_2 = true;
    }

    /// <summary>
    /// Only oper 1 is handled: state 0 shows the amount granted and state 2 shows that no more can
    /// be granted. Any other combination shows nothing.
    /// </summary>
    void MessageLogic_event_DecodeMsg_2_30(byte oper, byte state, long val)
    {
        if (oper == 1 && state == 0)
        {
            GetFrm<UIFrmGirlTips>().Show(1, string.Format(ConstString.Constring.strGetDiBao, val.ToString()));
        }
        else if (oper == 1 && state == 2)
        {
            GetFrm<UIFrmGirlTips>().Show(2, ConstString.Constring.strGetDiBaoOver);
        }
    }

    /// <summary>
    /// A successful use of item 5 or item 1 completes its matching task. ret 2 shows the server's
    /// description for 5 seconds.
    /// </summary>
    void MessageLogic_event_DecodeMsg_2_74(int ret, int itemid, int num, int usetype, int usetarget, string desc)
    {
        if (ret == 1)
        {
            if (itemid == 5)
            {
                DoTask2Server((int)TaskType.GetBaoXue, (int)Task.State.Finished);
            }
            else if (itemid == 1)
            {
                DoTask2Server((int)TaskType.GetJiuYi, (int)Task.State.Finished);
            }
        }
        if (ret == 2)
        {
            Self.ShowAllSuccesTips(desc, 5);
        }
    }

    /// <summary>
    /// Only close type 2 is handled. Without a prior 2_2 message the player is offered a restart,
    /// whose confirm logs in again through frm_OnOperRet. After 2_2 the flag is cleared and
    /// Is2_2ExitAPP handles the choice.
    /// </summary>
    void MessageLogic_event_Socket_Close(int type)
    {
        if (type == 2)
        {
            if (!IsRecv2_2)
            {
                UIFrmGirlTips tmp1 = GetFrm<UIFrmGirlTips>();
                tmp1.OnOperRet += new UIFrmOperRet(frm_OnOperRet);
                tmp1.Show(2, ConstString.Constring.strMissRestart);
            }
            else
            {
                IsRecv2_2 = false;
                UIFrmGirlTips tmp1 = GetFrm<UIFrmGirlTips>();
                tmp1.OnOperRet += new UIFrmOperRet(Is2_2ExitAPP);
                tmp1.Show(2, ConstString.Constring.strLoginTip12, 2);
            }
        }
    }
    /// <summary>
    /// Choice 0 hands login to Android with event 2, but only for third-party accounts; otherwise
    /// it logs an error. Choice 1 exits the app.
    /// </summary>
    private void Is2_2ExitAPP(int val)
    {
        if (val == 0)
        {
            if (GameConfig.ThirdAcccount == 0)
            {
                Debug.LogError("UIManage.Is2_2ExitAPP not ThirdAcccount");
            }
            else
            {
                sm_Android_Events(2);
            }
        }
        else if (val == 1)
        {
            GameSDK.ExitApp();
        }
    }

    /// <summary>
    /// Confirm (0) clears game info, resets the login state to 0 and logs in again with the stored
    /// account. With no stored account it only logs.
    /// </summary>
    void frm_OnOperRet(int val)
    {
        if (val == 0)
        {
            MessageLogic.instance.OnClearGameInfo();
            MessageLogic.m_LoginState = 0;
            if (MessageLogic.CurAccount != null)
            {
                Debug.Log(string.Format("UIManage.frm_OnOperRet: CurAccount.userid={0}", MessageLogic.CurAccount.userid));
                MessageLogic.Login_server(MessageLogic.CurAccount.userid, MessageLogic.CurAccount.pwd);
            }
            else
            {
                Debug.Log("UIManage.frm_OnOperRet: CurAccount is null");
            }
        }
    }

    void ReStartApp()
    {
    }

    /// <summary>
    /// Only voice chat with autoplay set to 1 starts a download. The coroutine runs on
    /// MessageLogic.instance, and the ChatSoundInfo travels as the callback argument.
    /// </summary>
    void MessageLogic_event_DecodeMsg_3_11(int type, int uid, int site, byte autoplay, string nick, string filename)
    {
        if (type == (int)ChatType.voice)
        {
            ChatSoundInfo tmpCsi = new ChatSoundInfo();
            tmpCsi.nick = nick; tmpCsi.site = site; tmpCsi.uid = uid; tmpCsi.autoplay = autoplay;

            if (autoplay==1)
            {
                MessageLogic.instance.StartCoroutine(GameWWW.WWW(filename, null, 5, 10f, 0f, DownLoadSoundFinish, tmpCsi));
            }
            else
            {
                
            }
            
        }
    }

    /// <summary>
    /// Plays only when the result is 0, there is no error and the body is non-empty. The seat's
    /// voice icon is shown when the argument is a ChatSoundInfo. The bytes are decompressed with
    /// Zip.UnZipDate before playback whether or not the icon was shown.
    /// </summary>
    void DownLoadSoundFinish(int result, float btime, float etime, float delaytime, WWW www, object callbackArg)
    {
        if (result == 0 && www.error == null && www.bytes.Length > 0)
        {
            ChatSoundInfo tmpCsi = callbackArg as ChatSoundInfo;
            if (tmpCsi != null)
            {
                uiUserinfo.Self.ShowYuYin(Desk.GetPlayerIndexBySiteId((byte)tmpCsi.site));    
            }


            Debug.Log("url=" + www.url + "www.bytes=" + www.bytes.Length);
            byte[] decodeBuf = Zip.UnZipDate(www.bytes);
            SoundHelper.Self.PlaySound(decodeBuf, false);
        }
    }

    /// <summary>
    /// Reconnect loads the game without a room, so no camera animation runs.
    /// </summary>
    void MessageLogic_event_DecodeMsg_2_99()
    {
        LoadGameReconnect(null);
    }

    /// <summary>
    /// Only the yybw pay type resets the pay form and shows the payment-finished form with the
    /// amount.
    /// </summary>
    void MessageLogic_event_InputMoney(int cointype, long coinval)
    {
        Debug.Log("cointype=" + cointype + " coinval=" + coinval);
        if (cointype == (int)PAY_TYPE.yybw)
        {
            GetFrm<UiFrmPay>().Reset();
            GetFrm<UIFrmpay_finish>().Show(cointype, coinval);
        }
    }

    /// <summary>
    /// On Escape, if a gift is pending in arr12 it is remembered in Curr_libao and offered in mode
    /// 2. The dialog's choice then goes to tmpfrm_OnOperRet. Without a pending gift, the exit flow
    /// runs directly, as if 0 had been chosen.
    /// </summary>
    void MessageLogic_event_KeyCode(KeyCode key)
    {
        if (key == KeyCode.Escape)
        {
            if (LibaoVal != null && LibaoVal.arr12 != null)
            {
                Curr_libao = LibaoVal.arr12;
                if (LibaoVal.arr12 != null)
                {
                    UIFrmLibaoDl tmpLib = Self.GetFrm<UIFrmLibaoDl>();
                    tmpLib.Show(Self.LibaoVal, 2);
                    tmpLib.OnOperRet += new UIFrmOperRet(tmpfrm_OnOperRet);
                }
                else
                {
                    tmpfrm_OnOperRet(0);
                }
            }
            else
            {
                tmpfrm_OnOperRet(0);
            }
        }
    }

    /// <summary>
    /// Gift offered by the Escape dialog. It is bought and cleared when the dialog returns 1.
    /// </summary>
    public Login_InputInfo Curr_libao;
    /// <summary>
    /// Choice 0 is the exit flow. If the system form has its extra menu open (ValShowMore &gt; 0),
    /// that menu closes first. Otherwise the hall shows the exit form and a game asks for
    /// confirmation. arr12 is cleared in every case, so the next Escape skips the gift offer.
    /// Choice 1 buys Curr_libao once and then clears it.
    /// </summary>
    void tmpfrm_OnOperRet(int val)
    {
        if (val == 0)
        {
            UIFrmSystem fFrmSys = GetFrm<UIFrmSystem>();
            if (fFrmSys.ValShowMore > 0)
            {
                fFrmSys.sm_exit_click();
            }
            else
            {
                if (currScene == (int)RoomCutScene.inHall)
                {
                    GetFrm<UIFrmExit>().Show();
                }
                else
                {
                    //离开游戏
                    UIFrmGirlTips frm = GetFrm<UIFrmGirlTips>();
                    frm.OnOperRet += new UIFrmOperRet(envet_ExitAPP);
                    frm.Show(3, ConstString.Constring.strRestart, 2);

                }
            }

            if (LibaoVal != null)
            {
                LibaoVal.arr12 = null;
            }
        }
        else if (val == 1)
        {
            if (Curr_libao != null)
            {
                Pay_BuyItem(Curr_libao);
                Curr_libao = null;
            }
        }
    }
    /// <summary>
    /// Only choice 0 exits the app.
    /// </summary>
    private void envet_ExitAPP(int val)
    {
        if (val == 0)
        {
            GameSDK.ExitApp();   
        }
    }

    void MessageLogic_event_DecodeMsg_2_11(int ret, int opt, CurrRoomInfo roomInfo, string desc)
    {
        if (ret == 1 && opt == 1)
        {//退出房间

        }
    }

    /// <summary>
    /// A failed connection shows the no-network tip and quits the application when that tip is
    /// hidden.
    /// </summary>
    void MessageLogic_event_ConnectResult(bool connected, int type)
    {
        if (!connected)
        {
            GetFrm<UIFrmGirlTips>().Show(3, ConstString.Constring.strMissNet);
            GetFrm<UIFrmGirlTips>().eventFrmHide += Application.Quit;
        }
    }

    void MessageLogic_event_DecodeMsg_2_31(int opt, int ret, long coin1, long coin2)
    {
    }

    /// <summary>
    /// Success and match-check results show nothing here. The other listed codes show tips, and the
    /// last two quit once their tip hides.
    /// </summary>
    void MessageLogic_event_Login(int ret, Player p, string desc)
    {
        switch (ret)
        {
            case (int)LoginRet.SUCCESS:
            case (int)LoginRet.CHECKMATCH:
                break;
            // When a kick is already in progress, a persistent kick tip is shown. Otherwise the
            // player is asked whether to take over the session, and login_SameGame receives the
            // answer.
            case (int)LoginRet.UserState:
                if (MessageLogic.IsKick)
                {
                    GetFrm<UIFrmTips>().Show(ConstString.Constring.strKickLogin, -1f, true);
                }
                else
                {
                    GetFrm<UIFrmGirlTips>().Show(2, ConstString.Constring.strLoginTip13, 2);
                    GetFrm<UIFrmGirlTips>().OnOperRet += new UIFrmOperRet(login_SameGame);
                }
                break;
            case (int)LoginRet.AlreadyLoginHavePWD:
            case (int)LoginRet.AlreadyLoginNotPWD:
                GetFrm<UIFrmGirlTips>().Show(2, ConstString.Constring.strLoginTip8);
                break;
            case (int)LoginRet.NotChangeHall:
            case (int)LoginRet.NotBuFeiMa:
                GetFrm<UIFrmGirlTips>().Show(3, desc);
                GetFrm<UIFrmGirlTips>().eventFrmHide += Application.Quit;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Choice 0 marks the kick and sends a relogin after 0.1 s, so a repeated UserState result
    /// shows the kick tip instead of asking again. Any other choice clears the flag and quits,
    /// unless the test login flag sends the player to login.
    /// </summary>
    private void login_SameGame(int oper)
    {
        if (oper == 0)
        {
            MessageLogic.IsKick = true;
            MessageLogic.Start_SendReLogin(0.1f);
        }
        else
        {
            MessageLogic.IsKick = false;
            if (!GameConfig.Test_ShowLogin)
            {
                Application.Quit();
            }
            else
            {
                ShowLogin();
            }
        }
    }

    /// <summary>
    /// Third-party accounts hand login to Android through event 2; other accounts only log an
    /// error.
    /// </summary>
    private void e_showLogin()
    {
        if (GameConfig.ThirdAcccount == 0)
        {
            Debug.LogError("UIManage.e_showLogin not ThirdAcccount");
        }
        else
        {
            sm_Android_Events(2);
        }
    }
    /// <summary>
    /// Always hides the tip first. On success, sound starts. In the hall this loads pay info, hides
    /// the background, fetches version info, requests the login prize and asks for ads. In a game
    /// that is not a reconnect, it leaves the game.
    /// </summary>
    void MessageLogic_event_LoginGame(int ret, Player p)
    {
        GetFrm<UIFrmTips>().Hide();
        if (ret == (int)LoginRet.SUCCESS)
        {
            SoundHelper.Self.Init(GameConfig.GameSetConfig);
            SoundHelper.Self.PlayBackSound();
            
            if (currScene == (int)RoomCutScene.inHall)
            {//在大厅
                LoadPayInfo();

                GetFrm<UIFrmBG>().Show(false);

                GameVerInterface.GetGameVerInfo();
                OnLoginPrizeHide();
                ShowLoginAds();
            }
            else if (!Desk.Players[0].IsReConnect)
            {//在游戏中
                LeaveGame();
            }
        }
    }

    //领取登录奖
    void OnLoginPrizeHide()
    {
        if (GameRun.Self == null)
        {
            GetFrm<UIFrmBG>().Show(false);
        }
        AskPrize((int)PrizeType.pLogin, 0);

        BaoXiangManager.Self.Init();
        ShowRoom();
    }

    private void MessageLogic_event_BeginLogin()
    {
        GetFrm<UIFrmTips>().Show(ConstString.Constring.strLogining, -1f, true);
    }

    void MessageLogic_event_FinishCheckconfig(int type, object arg)
    {
        GetFrm<UIFrmTips>().Hide();
    }

    void MessageLogic_event_beginCheckconfig(int type, object arg)
    {
        GetFrm<UIFrmTips>().Show(ConstString.Constring.strCheckVer, -1f, true);
    }
    /// <summary>
    /// Restores the hall forms and sends Android event 1. When the login state is 3, it finishes
    /// scoring, reports the player offline if they are not in the normal state and are in a room,
    /// and then sends a leave for any room index above -1. GameRun.Self must exist when this is
    /// called.
    /// </summary>
    public void LeaveGame()
    {
        GetFrm<UIFrmBG>().Show();
        GetFrm<UIFrmTips>().Hide();
        GetFrm<uiGameMain>().Hide();
        GameRun.Self.Hide();

        sm_Android_Events(1);

        ShowRoom();

        currScene = (int)RoomCutScene.inHall;
        SoundHelper.Self.PlayBackSound();
        if (MessageLogic.m_LoginState == 3)
        {
            MessageLogic.OnSuanFenOver();

            if (Desk.Players[0].State != (int)PlayerState.psNormal && Room.currRoomInfo.roomIndex > -1)
            {
                MessageLogic.SendMsg_3_1((byte)PlayerCommState.csPlayerOffline, 0, 0);
            }

            if (Room.currRoomInfo.roomIndex > -1)
            {
                MessageLogic.SendMsg_2_11((byte)BeginOper.Leave, Room.currRoomInfo.roomIndex, 0, 0, 0, 0);
            }
        }



    }

    
    /// <summary>
    /// Runs on every platform except the Windows editor and player. It returns when the Java class
    /// cannot be resolved (raw pointer 0), and exceptions from the Java call are discarded. This
    /// class passes 0 on entering a game, 1 on leaving and 2 for login.
    /// </summary>
    public void sm_Android_Events(int ev)
    {
        if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.WindowsPlayer)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass(HallConfig.packageName))
            {
                if (jc.GetRawClass().ToInt32() == 0)
                {
                    return;
                }
                try
                {
                    jc.CallStatic("Events_Game", ev);
                }
                catch (Exception exp)
                {
                   
                }
            }
        }
    }
    public void ShowShop()
    {
        GetFrm<UIFrmShop>().Show();
    }

    public void ShowRoomInfo(int idx)
    {
        GetFrm<UIFrmRoomInfo>().Show(idx);
    }
    /// <summary>
    /// Hides the horn and system forms before showing the player info, so they do not overlap it.
    /// </summary>
    public void ShowPlayerInfo(Player info)
    {
        GetFrm<UIFrmLaba>().Hide();
        GetFrm<UIFrmSystem>().Hide();
        GetFrm<UIFrmPlayerinfo>().Show(info);
        
    }

    public void ShowChongzhi()
    {
        GetFrm<UiFrmPay>().Show();
    }

    public void ShowAllSuccesTips(string val, int stoptime)
    {
        GetFrm<AllSuccesTips>().Show(val, stoptime);
    }

    public void ShowLogin()
    {
        if (GameConfig.ThirdAcccount == 0)
        {
            Debug.LogError("UIManage.ShowLogin not ThirdAcccount");
        }
        else
        {
            sm_Android_Events(2);
        }
    }

    /// <summary>
    /// The hall consists of the system, horn and room forms.
    /// </summary>
    public void ShowRoom()
    {
        GetFrm<UIFrmSystem>().Show();
        GetFrm<UIFrmLaba>().Show();
        GetFrm<UIFrmRoom>().Show();
    }

    public void ShowLoginAds()
    {
        StartCoroutine(askAdsInfo());
    }

    public void ShowEditHead()
    {
        GetFrm<UIFrmEditHead>().Show();
    }

    public void ShowEditNick()
    {
        GetFrm<UIFrmEditNick>().Show();
    }

    /// <summary>
    /// Password editing is offered only for accounts that are not third-party.
    /// </summary>
    public void ShowEditPWD()
    {
        if (GameConfig.ThirdAcccount == 0)
        {
            GetFrm<UIFrmEditPWD>().Show();
        }
    }

    public void ShowEditSignTxt()
    {
        GetFrm<UIFrmEditSignTxt>().Show();
    }

    /// <summary>
    /// Like ShowEditPWD, this is limited to accounts that are not third-party.
    /// </summary>
    public void ShowEditUser()
    {
        if (GameConfig.ThirdAcccount == 0)
        {
            GetFrm<UIFrmEditUser>().Show();
        }
    }

    public void ShowBank()
    {
    }

    public void ShowVIP()
    {
        GetFrm<UIFrmVipPrize>().Show();
    }

    public void ShowGameSet()
    {
        GetFrm<UIFrmSeting>().Show();
    }

    public void ShowTask()
    {
        GetFrm<UIFrmTask>().Show();
    }

    public void ShowSendLaba()
    {
        GetFrm<UIfrmSendLaba>().Show();
    }

    public void ShowPaiHang()
    {
        GetFrm<UIFrmPaiHang>().Show();
    }

    /// <summary>
    /// Starts the coroutine that loads the game scene when needed and then sits down in the room.
    /// </summary>
    public void LoadGame(RoomType room, byte dijingBeiLv, int pwd)
    {
        StartCoroutine(loadGame(room, dijingBeiLv, pwd));
    }

    /// <summary>
    /// 进入房间
    /// </summary>
    /// <param name="room"></param>
    public void EnterRoom(RoomType room, byte dijingBeiLv, int pwd)
    {
        if(GameRun.Self == null)
        {
            LoadGame(room, dijingBeiLv, pwd);
            SoundHelper.Self.PlayBackSound();
        }
        else
        {
            if (room != null)
            {
                GetFrm<UIFrmSystem>().Hide();
                GetFrm<UIFrmRoom>().Hide();
                GetFrm<UIFrmBG>().Hide();
                GetFrm<UIFrmLaba>().Hide();
                GetFrm<uiGameMain>().Show();
                GameRun.Self.Show();
                GameRun.Self.G_Init(true);

                sm_Android_Events(0);

                currScene = (int)RoomCutScene.inGame; //0  在大厅， 1  游戏中
                SoundHelper.Self.PlayBackSound();

                MessageLogic.SendMsg_2_11((byte)BeginOper.Begin, room.RoomIndex, room.RoomId, 0, 0, 0, dijingBeiLv, pwd);
                if (dijingBeiLv <= 0 && pwd <= 0)
                {
                    uiGameBegin.Self.ShowReady();
                }
                else
                {
                    uiGameBegin.Self.ShowReady(); 
                }
                GameRun.Self.G_CameraAni();
            }
        }
    }

    /// <summary>
    /// Loads the game scene asynchronously behind a waiting tip and waits a further half second
    /// before touching the forms. A null room stops after the scene switch without contacting the
    /// server.
    /// </summary>
    private IEnumerator loadGame(RoomType room, byte dijingBeiLv, int pwd)
    {
        if (GameRun.Self == null)
        {
            GetFrm<UIFrmTips>().Show(ConstString.Constring.strLoadGame, -1f, true);
            AsyncOperation async = Application.LoadLevelAsync("Game");
            yield return async;
            yield return new WaitForSeconds(0.5f);
            GetFrm<UIFrmSystem>().Hide();
            GetFrm<UIFrmRoom>().Hide();
            GetFrm<UIFrmBG>().Hide();
            GetFrm<UIFrmLaba>().Hide();
            GetFrm<uiGameMain>().Show();

            sm_Android_Events(0);

            currScene = (int)RoomCutScene.inGame; //0  在大厅， 1  游戏中
            SoundHelper.Self.PlayBackSound();
        }
        if (room != null)
        {
            MessageLogic.SendMsg_2_11((byte)BeginOper.Begin, room.RoomIndex, room.RoomId, 0, 0, 0, dijingBeiLv, pwd);
            if (dijingBeiLv <= 0 && pwd <= 0)
            {
                uiGameBegin.Self.ShowReady();
            }
            else
            {
                uiGameBegin.Self.ShowReady(); 
            }
            GameRun.Self.G_CameraAni();
        }
    }

    /// <summary>
    /// The additive load keeps the current scene's objects. When GameRun already exists, it is only
    /// reinitialised and the forms are left as they are. The caller in this class passes null, so
    /// the camera animation is skipped.
    /// </summary>
    private void LoadGameReconnect(RoomType room)
    {
        if (GameRun.Self == null)
        {
            GetFrm<UIFrmTips>().Show(ConstString.Constring.strLoadGame, -1f, true);
            Application.LoadLevelAdditive("Game");

            GetFrm<UIFrmSystem>().Hide();
            GetFrm<UIFrmRoom>().Hide();
            GetFrm<UIFrmBG>().Hide();
            GetFrm<UIFrmLaba>().Hide();
            GetFrm<uiGameMain>().Show();

            sm_Android_Events(0);

            currScene = (int)RoomCutScene.inGame; //0  在大厅， 1  游戏中
            SoundHelper.Self.PlayBackSound();
        }
        else
        {
            GameRun.Self.G_Init(true);
        }
        if (room != null)
        {
            GameRun.Self.G_CameraAni();
        }
    }


    /// <summary>
    /// Maps a task id to the screen that completes it. Some tasks report Finished at once, such as
    /// first charge, store, pay, the advanced room and the room password. Others wait for later
    /// results: nick and head through cu_callBack, VIP through the player change event, and items
    /// through the 2_74 message. Sign and UID do nothing.
    /// </summary>
    public void DoTask(int taskid)
    {
        switch (taskid)
        {
            case (int)TaskType.WriteNick:
                ShowEditNick();
                break;
            case (int)TaskType.WriteHead:
                ShowEditHead();
                break;
            case (int)TaskType.WritePW:
                ShowEditUser();
                break;
            case (int)TaskType.WriteSign:
                break;
            case (int)TaskType.WriteUID:
                break;
            case (int)TaskType.GoFirstCharge:
                Self.ShowChongzhi();
                DoTask2Server(taskid, (int)Task.State.Finished);
                break;
            case (int)TaskType.GoToStore:
                ShowShop();
                DoTask2Server(taskid, (int)Task.State.Finished);
                break;
            case (int)TaskType.GoPay:
                DoTask2Server(taskid, (int)Task.State.Finished);
                break;
            case (int)TaskType.BuyKingHu:
                Self.ShowChongzhi();
                break;
            case (int)TaskType.GetBaoXue:
                Self.GetFrm<UIFrmGirlTips>().Show(1, ConstString.Constring.strTaskSay);
                break;
            case (int)TaskType.GetJiuYi:
                GetFrm<UIfrmSendLaba>().Show();
                break;
            case (int)TaskType.GoGaoJi:
                DoTask2Server(taskid, (int)Task.State.Finished);
                Self.ShowRoomInfo(1);
                break;
            case (int)TaskType.SetMiMa:
                DoTask2Server(taskid, (int)Task.State.Finished);
                Self.ShowUIFrmCharteredRoom();
                break;
           case (int)TaskType.SelVip:
                ShowVIP();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Reopens the task form.
    /// </summary>
    void UIManage_eventFrmHide()
    {
        ShowTask();
    }

    /// <summary>
    /// Reports the store task as finished.
    /// </summary>
    void UIManage_eventshopShow()
    {
        DoTask2Server((int)TaskType.GoToStore, (int)Task.State.Finished);
    }

    /// <summary>
    /// Sends a state only when it is numerically greater than the state stored for that task. For
    /// example, a task already Finished that is reported Finished again is dropped, so repeated
    /// triggers make no extra requests.
    /// </summary>
    public void DoTask2Server(int taskid, int taskstate)
    {
        Player p = Desk.Players[0];
        int oldstate = Desk.Players[0].Task.GetTaskState(taskid);
        if (taskstate > oldstate)
        {
            GameWWW.SetTaskInfo(p.Uid, p.pwdMd5, p.sp, taskid, taskstate, null, DoTaskCallback);
        }
    }

    /// <summary>
    /// result 0 means success; any other value shows the server's description.
    /// </summary>
    private void DoTaskCallback(int result, string resultdesc, int taskid, int taskstate)
    {
        if (result != 0)
        {
            GetFrm<UIFrmGirlTips>().Show(0, resultdesc);
        }
        else
        {
            // Taking a task's prize shows its coins; a task with its prize taken or still to take
            // refreshes its row only while the task form is visible.
            if (taskstate == (int)Task.State.Over)
            {
                Task t = GameConfig.TaskConfig.GetTaskByID(taskid);
                if (t != null)
                {
                    GetFrm<UIFrmGetCoin>().Show(t.CoinVal);
                    //更新UIFrmTask
                    UIFrmTask tmp = GetFrm<UIFrmTask>();
                    if (tmp.Visible)
                    {
                        tmp.SetTaskItemState(t);
                    }
                }
            }
            else if (taskstate == (int)Task.State.Finished)
            {
                Task t = GameConfig.TaskConfig.GetTaskByID(taskid);
                if (t != null)
                {
                    //更新UIFrmTask
                    UIFrmTask tmp = GetFrm<UIFrmTask>();
                    if (tmp.Visible)
                    {
                        tmp.SetTaskItemState(t);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Numeric input dialog. The validators and close callback are passed through unchanged.
    /// </summary>
    public void ShowInputNum(string title, string val, string des, CheckVal checkIn, CheckRet checkret, InputNumClose callback)
    {
        GetFrm<UIFrmInputNum>().Show(title, val, des, checkIn, checkret, callback);
    }

    public void ShowInputPwd(string title, string val, string des, CheckVal checkIn, CheckRet checkret, InputNumClose callback)
    {
        GetFrm<UIFrmInputPwd>().Show(title, val, des, checkIn, checkret, callback);
    }

    /// <summary>
    /// Shows the editing tip and starts the edit coroutine with the local player's credentials.
    /// cu_callBack hides the tip only on success.
    /// </summary>
    public void ChangeUserInfo(int edittype, string editval)
    {
        GetFrm<UIFrmTips>().Show(ConstString.Constring.strEditUser);
        Player p = Desk.Players[0];
        StartCoroutine(Regest.EditUinfo(edittype, p.Uid, p.sp, p.pwdMd5, editval, cu_callBack));
    }

    /// <summary>
    /// Edit types 1, 2 and 3 complete the password, nick and head tasks. Afterwards the player info
    /// and task forms are refreshed only when GetFrmState reports them visible, so no hidden form
    /// gets created.
    /// </summary>
    private void cu_callBack(int result, int uid, int edittype, string editval, string resultdesc)
    {
        if (result != 0)
        {
            GetFrm<UIFrmGirlTips>().Show(0, resultdesc);
        }
        else
        {
            if (edittype == 1)
            {
                DoTask2Server((int)TaskType.WritePW, (int)Task.State.Finished);
            }
            else if (edittype == 2)
            {
                Self.DoTask2Server((int)TaskType.WriteNick, (int)Task.State.Finished);
            }
            else if (edittype == 3)
            {
                Self.DoTask2Server((int)TaskType.WriteHead, (int)Task.State.Finished);
            }

            GetFrm<UIFrmTips>().Hide();
            if (GetFrmState<UIFrmPlayerinfo>() == (int)UIFrmHide.Visible)
            {
                GetFrm<UIFrmPlayerinfo>().Show(Desk.Players[0]);
            }
            if (GetFrmState<UIFrmTask>() == (int)UIFrmHide.Visible)
            {
                GetFrm<UIFrmTask>().Show();
            }
        }
    }

    /// <summary>
    /// The VIP and WangHu streak requests show a waiting tip; the login prize is requested
    /// silently. The extra value sent is the configured VIP level, KingHuKG or LoginDay. Other
    /// types send nothing.
    /// </summary>
    public void AskPrize(int type, object tag)
    {
        Player p = Desk.Players[0];
        switch (type)
        {
            case (int)PrizeType.pVip:
                GetFrm<UIFrmTips>().Show(ConstString.Constring.strAskPrize, -1f, true);
                Vip vip = GameConfig.VipConfig.GetVip(p.VipLevel);
                GameWWW.GetPrize(p.Uid, p.pwdMd5, p.sp, type, vip.VipLevel, tag, ap_callBack);
                break;
            case (int)PrizeType.pWangHuStreak:
                GetFrm<UIFrmTips>().Show(ConstString.Constring.strAskPrize, -1f, true);
                GameWWW.GetPrize(p.Uid, p.pwdMd5, p.sp, type, p.KingHuKG, tag, ap_callBack);
                break;
            case (int)PrizeType.pLogin:
                GameWWW.GetPrize(p.Uid, p.pwdMd5, p.sp, type, p.LoginDay,tag, ap_callBack);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Always hides the tip. Errors are shown for every prize type except the login prize, which
    /// fails silently. A successful VIP prize opens the VIP form and its result.
    /// </summary>
    private void ap_callBack(int result, string resultdesc, int prizetype, int daynum)
    {
        GetFrm<UIFrmTips>().Hide();
        if (result != 0)
        {
            if (prizetype != (int)PrizeType.pLogin)
            {
            	GetFrm<UIFrmGirlTips>().Show(0, resultdesc);
            }
        }
        else
        {
            Player p = Desk.Players[0];
            switch (prizetype)
            {
                case (int)PrizeType.pVip:
                    GetFrm<UIFrmVipPrize>().Show();
                    GetFrm<UIFrmVipPrize>().ShowResult();
                    break;
                case (int)PrizeType.pWangHuStreak:
                    break;
                case (int)PrizeType.pLogin:
                    break;
                default:
                    break;
            }
        }
    }

    public void ShowUIFrmCharteredRoom()
    {
        GetFrm<UIFrmCharteredRoom>().Show();
    }

    /// <summary>
    /// 显示查找包房
    /// </summary>
    public void ShowFrmFindDesk()
    {
        // Reuses the numeric input dialog with the find-desk validator and completion handler,
        // starting from an empty value and description.
        Self.ShowInputNum(ConstString.Constring.strShuRuBaoFang, string.Empty, string.Empty, null, UIFrmFindDesk.CheckDeskPwdRet, UIFrmFindDesk.InputNumFinish);
    }

    /// <summary>
    /// 显示我的物品
    /// </summary>
    public void ShowMyBag()
    {
        GetFrm<UIFrmBagItem>().Show();
    }

    /// <summary>
    /// 安卓返回图片地址
    /// </summary>
    public void androidCallBack(string path)
    {
        try
        {
            byte[] pic = FileSDK.GetFileData(path);
            if (pic != null)
            {
                Texture2D image = new Texture2D(200, 200);
                image.LoadImage(pic);
                image.Apply();

                Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strImgUploading);
                GameWWW.UpLoadHead(Desk.Players[0].Uid, Desk.Players[0].pwdMd5, image, UploadHeadCallback);
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// 分享SDK返回分享结果
    /// </summary>
    public void shareCallBack(string code)
    {
        ShareManager.Self.ShareCallback(code);
    }

    /// <summary>
    /// Always hides the tip. On success the head task is reported and the player info is refreshed
    /// if open. A failure shows the description for 3 seconds.
    /// </summary>
    private void UploadHeadCallback(int result, string resultdesc, string filename)
    {
        Self.GetFrm<UIFrmTips>().Hide();
        if (result == 0)
        {
            Self.DoTask2Server((int)TaskType.WriteHead, (int)Task.State.Finished);
            UIFrmPlayerinfo tmp = Self.GetFrm<UIFrmPlayerinfo>();
            if (tmp.Visible)
            {
                tmp.Show(Desk.Players[0]);
            }
        }
        else
        {
            Self.ShowAllSuccesTips(resultdesc, 3);
        }
    }

    /// <summary>
    /// Account data in the JSON from Android. sp arrives as a string and is parsed to an int when
    /// used.
    /// </summary>
    public class JsonAccount_Android
    {
        public string name;
        public string pwd;
        public string nick;
        public string sp;
    }

    /// <summary>
    /// Clears the current game info and resets the login state before logging in with the new
    /// account. int.Parse throws when sp is not numeric.
    /// </summary>
    public void ChangeAccountByAndorid(string accountInfo)
    {
        JsonAccount_Android jaa = JsonMapper.ToObject<JsonAccount_Android>(accountInfo);
        MessageLogic.instance.OnClearGameInfo();
        MessageLogic.m_LoginState = 0;
        MessageLogic.Login_server_sp(jaa.name, jaa.pwd, jaa.nick, int.Parse(jaa.sp));
    }

    /// <summary>
    /// On a device, the balances are pushed first and Android then shows the page through
    /// ShowGameAct. On the Windows editor or player, the system browser opens the URL.
    /// </summary>
    public void OpenUrl(string url)
    {
        if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.WindowsPlayer)
        {
            SendUserMoney();
            using (AndroidJavaClass jc = new AndroidJavaClass(HallConfig.packageName))
            {
                if (jc.GetRawClass().ToInt32() == 0)
                {
                    return;
                }

                try
                {
                    jc.CallStatic("ShowGameAct", url);
                }
                catch (Exception exp)
                {

                }
            }
        }
        else
        {
            Application.OpenURL(url);
        } 
    }

    /// <summary>
    /// askAdsInfo treats status "0" as an ad being available; data.img is the image URL it
    /// downloads.
    /// </summary>
    public class JsonAdsInfo
    {
        public adsinfo data;
        public string info;
        public string status;
        public class adsinfo
        {
            public string action_flag = "0";
            public string duijiang_flag = "0";
            public string img;
            public string url;
        }
    }

    /// <summary>
    /// 广告请求
    /// </summary>
    private IEnumerator askAdsInfo()
    {
        // The server time and the hash below form the request signature.
        int inttime = MessageLogic.Time_Server;
        string flg = "?";
        // Picks "&" when the configured URL already has a "?" after its first character; otherwise
        // the query starts with "?".
        if(GameConfig.Active_adsUrl.IndexOf("?") > 0){
            flg = "&";
        }
        // Hashes uid, game id, sp and time joined without separators. For example, uid 12, game id
        // 3, sp 4 and time 56 hash the string "123456".
        string md5key = MessageData.PwdMd5(Desk.Players[0].Uid.ToString() + GameConfig.GameId.ToString() + GameConfig.GameCurrSP.ToString() + inttime.ToString());
        // arr0 to arr4 carry the values noted inline, arr5 is fixed at 0, and arr6 is the platform
        // enum value cast to byte.
        string urlstr = GameConfig.Active_adsUrl + flg + 
                        "arr0="+Desk.Players[0].Uid +//uid
                        "&arr1="+GameConfig.GameId +//gameid
                        "&arr2="+GameConfig.GameCurrSP+//sp
                        "&arr3="+inttime +//time
                        "&arr4="+md5key +//key
                        "&arr5=0&arr6="+(byte)Application.platform;
        Debug.Log("UIManage.askAdsInfo request: url=" + urlstr);
        WWW www = new WWW(urlstr);
        yield return www;
        Debug.Log("UIManage.askAdsInfo response: text=" + www.text + "err=" + www.error);
        // Parse errors are caught and logged, so a malformed body leaves no ad shown.
        if (www.error == null && !www.text.Equals(string.Empty))
        {
            try
            {
                JsonAdsInfo jad = JsonMapper.ToObject<JsonAdsInfo>(www.text);
                if (jad != null)
                {
                    gameAdInfo = jad;
                }

                if (jad.status.Equals("0"))
                {
                    // Takes the text after the last '/' as the cache file name. For "a/b.png",
                    // LastIndexOf gives 1, so tmpindex is 2 and the substring is "b.png". With no
                    // '/', the index is 0 and the whole string is used.
                    int tmpindex = jad.data.img.LastIndexOf('/') + 1;
                    string filename = jad.data.img.Substring(tmpindex, jad.data.img.Length - tmpindex);
                    GameWWW.GetTexture(GameConfig.ImgDataPath + filename, jad.data.img, jad.data.url, ads_downloadOK);
                }
            }
            catch (Exception ex)
            {
                Debug.Log("UIManage.askAdsInfo response_exception: " + ex.Message);
            }
        }
    }

    /// <summary>
    /// A successful download always stores the ad in the ad form, but the form is shown only while
    /// in the hall.
    /// </summary>
    private void ads_downloadOK(int ret, Texture2D Tex, object arg)
    {
        if (ret == 0)
        {
            Self.GetFrm<UIFrmAds>().SetAds(Tex, arg.ToString());
            if (currScene == (int)RoomCutScene.inHall)
            {
                Self.GetFrm<UIFrmAds>().Show();
            }
        }
    }

    /// <summary>
    /// Skipped on the Windows editor and player. It sends m_Coin0, m_Coin1 and m_Coin5 as strings
    /// to Android's changUserMoney, and exceptions from the call are discarded.
    /// </summary>
    public void SendUserMoney()
    {
        if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.WindowsPlayer)
        {
            long coin = Desk.Players[0].m_Coin0;
            long bank = Desk.Players[0].m_Coin1;
            long coin2 = Desk.Players[0].m_Coin5;
            using (AndroidJavaClass jc = new AndroidJavaClass(HallConfig.packageName))
            {
                if (jc.GetRawClass().ToInt32() == 0)
                {
                    return;
                }

                try
                {
                    Debug.LogError(string.Format("SendUserMoney {0}_{1}_{2}", coin, bank,coin2));
                    jc.CallStatic("changUserMoney", coin.ToString(), bank.ToString(), coin2.ToString());
                }
                catch (Exception exp)
                {

                }
            }
        }
    }

    #region  支付

    /// <summary>
    /// Order fields gathered in Pay_BuyItem and carried as the coroutine argument until
    /// Android_PayItem.
    /// </summary>
    public class PayInfo
    {
        public int uid;
        public int sp;
        public int gameid;
        public int money;
        public int payflag;
        public int cointype;
    }

    /// <summary>
    /// Preloads the pay configuration after a hall login so a later purchase can pay at once.
    /// </summary>
    public void LoadPayInfo()
    {
        string[] arr_url = OperWWW.GetChongzhi_Url();
        Self.StartCoroutine(GameWWW.WWW(arr_url, null, 5, 10f, 0f, NoPaydownPayXmlResult, null));
    }

    /// <summary>
    /// Success marks the configuration as loaded (10) and passes the XML to OperWWW. A failure
    /// leaves the state unchanged, so the next purchase downloads it again.
    /// </summary>
    private void NoPaydownPayXmlResult(int result, float btime, float etime, float delaytime, WWW www, object arg)
    {
        Self.GetFrm<UIFrmTips>().Hide();
        PayInfo pd = arg as PayInfo;
        if (result == 0 && www.error == null && www.text != string.Empty)
        {
            LoadPayInfoState = 10;
            OperWWW.PushXML(www.text);
        }
    }

    /// <summary>
    /// Builds the order from the gift's string fields m, t and id with int.Parse, which throws on
    /// non-numeric text. Without a loaded configuration it downloads one behind a waiting tip and
    /// pays from the callback; otherwise it pays directly.
    /// </summary>
    public void Pay_BuyItem(Login_InputInfo libao)
    {
        Player p = Desk.Players[0];
        PayInfo pd = new PayInfo();
        pd.uid = p.Uid;
        pd.sp = GameConfig.GameCurrSP;
        pd.gameid = GameConfig.GameId;
        pd.money = int.Parse(libao.m);
        pd.payflag = int.Parse(libao.t);
        pd.cointype = int.Parse(libao.id);
        Debug.LogError(string.Format("uid_{0},sp_{1},gid_{2},m_{3},flg_{4},t_{5}", pd.uid, pd.sp, pd.gameid, pd.money, pd.payflag, pd.cointype));
        if (LoadPayInfoState != 10)
        {
            string[] arr_url = OperWWW.GetChongzhi_Url();
            Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strWait);
            Self.StartCoroutine(GameWWW.WWW(arr_url, null, 5, 10f, 0f, PaydownPayXmlResult, pd));
        }
        else
        {
            Android_PayItem(pd.uid, pd.sp, pd.gameid, pd.money, pd.payflag, pd.cointype);
        }
    }

    /// <summary>
    /// Success records the configuration and pays with the gift's own flag. Failure still pays,
    /// with the flag replaced by 4.
    /// </summary>
    private void PaydownPayXmlResult(int result, float btime, float etime, float delaytime, WWW www, object arg)
    {
        Self.GetFrm<UIFrmTips>().Hide();
        PayInfo pd = arg as PayInfo;
        if (result == 0 && www.error == null && www.text != string.Empty)
        {
            LoadPayInfoState = 10;
            OperWWW.PushXML(www.text);
            Android_PayItem(pd.uid, pd.sp, pd.gameid, pd.money, pd.payflag, pd.cointype);
        }
        else
        {
            Android_PayItem(pd.uid, pd.sp,pd.gameid,pd.money,4, pd.cointype);
        }
    }

    /// <summary>
    /// Passes the singleton's GameObject name and the string payResult along with the order fields
    /// to Android's Pay_Input. It returns when the Java class cannot be resolved.
    /// </summary>
    private void Android_PayItem(int uid, int sp, int gameid, int money, int payflag, int cointype)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(HallConfig.packageName))
        {
            if (jc.GetRawClass().ToInt32() == 0)
            {
                return;
            }
            try
            {
                GameObject gobj = self.gameObject;
                jc.CallStatic("Pay_Input", gobj.name, "payResult", uid, sp,gameid, money, payflag, cointype);
            }
            catch (Exception exp)
            {
                
            }
        }
    } 
    #endregion
}
