using System.Collections;
using UnityEngine;

/// <summary>
/// The game scene's keeper: shows and hides the table, resets it for a new hand, runs the camera
/// intro, takes the ends of the countdown and of the score display, passes the hand's messages
/// from MessageLogic to the table's screens, and shows the horn and the items used at the table.
/// </summary>
public class GameRun : MonoBehaviour
{
    private static GameRun self = null;
    public static GameRun Self
    {
        get { return self; }
    }

    public DeskData currDeskData = new DeskData();

    /// <summary>
    /// 游戏界面
    /// </summary>
    [SerializeField]
    GameObject gameUI;
    [SerializeField]
    Camera gameCamera;

    const float cameraAniTime = 1f;

    void Awake()
    {
        if (self == null)
            self = this;
        MessageLogic.event_DecodeMsg_2_72 += new Event_DecodeMsg_2_72(MessageLogic_event_DecodeMsg_2_72);
        MessageLogic.event_DecodeMsg_2_73 += new Event_DecodeMsg_2_73(MessageLogic_event_DecodeMsg_2_73);
        MessageLogic.event_GameState += new Event_GameState(MessageLogic_event_GameState);
        MessageLogic.event_DecodeMsg_3_3 += new Event_DecodeMsg_3_3(MessageLogic_event_DecodeMsg_3_3);
        MessageLogic.event_DecodeMsg_3_4 += new Event_DecodeMsg_3_4(MessageLogic_event_DecodeMsg_3_4);
        MessageLogic.event_DecodeMsg_3_5 += new Event_DecodeMsg_3_5(MessageLogic_event_DecodeMsg_3_5);
        MessageLogic.event_DecodeMsg_3_6 += new Event_DecodeMsg_3_6(MessageLogic_event_DecodeMsg_3_6);
        MessageLogic.event_DecodeMsg_3_12 += new Event_DecodeMsg_3_12(MessageLogic_event_DecodeMsg_3_12);
        MessageLogic.event_DecodeMsg_3_13 += new Event_DecodeMsg_3_13(MessageLogic_event_DecodeMsg_3_13);
        MessageLogic.event_DecodeMsg_3_14 += new Event_DecodeMsg_3_14(MessageLogic_event_DecodeMsg_3_14);
    }

    void OnDestroy()
    {
        MessageLogic.event_DecodeMsg_2_72 -= new Event_DecodeMsg_2_72(MessageLogic_event_DecodeMsg_2_72);
        MessageLogic.event_DecodeMsg_2_73 -= new Event_DecodeMsg_2_73(MessageLogic_event_DecodeMsg_2_73);
        if (self == this)
            self = null;
        MessageLogic.event_GameState -= new Event_GameState(MessageLogic_event_GameState);
        MessageLogic.event_DecodeMsg_3_3 -= new Event_DecodeMsg_3_3(MessageLogic_event_DecodeMsg_3_3);
        MessageLogic.event_DecodeMsg_3_4 -= new Event_DecodeMsg_3_4(MessageLogic_event_DecodeMsg_3_4);
        MessageLogic.event_DecodeMsg_3_5 -= new Event_DecodeMsg_3_5(MessageLogic_event_DecodeMsg_3_5);
        MessageLogic.event_DecodeMsg_3_6 -= new Event_DecodeMsg_3_6(MessageLogic_event_DecodeMsg_3_6);
        MessageLogic.event_DecodeMsg_3_12 -= new Event_DecodeMsg_3_12(MessageLogic_event_DecodeMsg_3_12);
        MessageLogic.event_DecodeMsg_3_13 -= new Event_DecodeMsg_3_13(MessageLogic_event_DecodeMsg_3_13);
        MessageLogic.event_DecodeMsg_3_14 -= new Event_DecodeMsg_3_14(MessageLogic_event_DecodeMsg_3_14);
    }

    /// <summary>
    /// 发牌结束: 清理桌面, 介绍座位并提供加倍
    /// </summary>
    void MessageLogic_event_GameState(int state)
    {
        if (state == (int)GameState.GS_DISPATCH_FINISH)
        {
            G_Init(true);
            uiGameBegin.Self.Show();
        }
    }

    /// <summary>
    /// 对面离座: 等下一个玩家
    /// </summary>
    void MessageLogic_event_DecodeMsg_3_3(byte site)
    {
        G_Init(true);
        uiGameBegin.Self.ShowReady();
    }

    void MessageLogic_event_DecodeMsg_3_4(int[] bei)
    {
        if (uiGameBegin.Self.gameObject.activeSelf)
            uiGameBegin.Self.Hide();
        uiUserinfo.Self.ShowUserBei(bei);
    }

    void MessageLogic_event_DecodeMsg_3_5(byte[] que)
    {
        uiUserinfo.Self.ShowUserQue(que);
    }

    /// <summary>
    /// 接管座位后: 重新显示座位, 局中的底金, 以及已定的倍数和缺门
    /// </summary>
    void MessageLogic_event_DecodeMsg_3_6(bool inHand, int[] bei, byte[] que)
    {
        uiUserinfo.Self.Reconnect();
        if (inHand)
            StartCoroutine(reShowDijin());
        uiUserinfo.Self.ReShowUserBei(bei);
        if (que[0] > 0)
            uiUserinfo.Self.ReShowDingque(que);
    }

    /// <summary>
    /// 底金: 下一帧, 在刚载入的 uiBtnFunction 开始(Start)之后
    /// </summary>
    IEnumerator reShowDijin()
    {
        yield return null;
        uiBtnFunction.Self.ReShow();
    }

    void MessageLogic_event_DecodeMsg_3_12(byte oper, int seconds)
    {
        uiDaojishi.Self.ShowOper(oper, seconds);
    }

    void MessageLogic_event_DecodeMsg_3_13(byte playerIndex, PaiOper oper, byte gangbei)
    {
        uiUserinfo.Self.ShowGangfen(playerIndex, oper, gangbei);
    }

    /// <summary>
    /// 算分: 座位上的金币已是算分后的余额; 宝箱进度也随之更新
    /// </summary>
    void MessageLogic_event_DecodeMsg_3_14(SuanfenRet ret)
    {
        uiDaojishi.Self.Hide();
        for (byte i = 0; i < HallConfig.DESK_MAXNUM; i++)
            uiUserinfo.Self.SetUserInfo(i);
        uiSuanfen.Self.ShowSuanfen(ret);
        if (BaoXiangManager.Self.IsInited)
            BaoXiangManager.Self.getUserJd(1);
    }

    /// <summary>
    /// 喇叭: 在牌桌上时滚动显示
    /// </summary>
    void MessageLogic_event_DecodeMsg_2_72(string nick, string msg)
    {
        if (UIManage.Self.CurrScene == (int)RoomCutScene.inGame)
            uiGameLaba.Self.AddMessage(nick + "：" + msg);
    }

    /// <summary>
    /// 道具: 效果从使用者飞到目标; 自己被禁言时聊天面板提示是谁
    /// </summary>
    void MessageLogic_event_DecodeMsg_2_73(int itemid, int useIndex, int recIndex, int val)
    {
        uiEffObj.Self.ShowEff(useIndex, recIndex, itemid, val);
        if (itemid == 4 && recIndex == 0)
            UIFrmGameChat.Self.NoChat(1, Desk.Players[useIndex]);
    }

    public void Show()
    {
        gameUI.SetActive(true);
        gameCamera.gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameUI.SetActive(false);
        gameCamera.gameObject.SetActive(false);
        uiGameBegin.Self.gameObject.SetActive(false);
    }

    /// <summary>
    /// 新一局或重连时清理桌面
    /// </summary>
    public void G_Init(bool clear)
    {
        currDeskData = new DeskData();
        uiDaojishi.Self.Hide();
        uiGameOper.Self.Hide();
        uiMainOper.Self.ShowGameOper(0);
        uiDaojishi.Self.IsAutoState = false;
        if (clear)
        {
            uiUserinfo.Self.Init();
            uiUserinfo.Self.Clear_PiaoFen();
        }
    }

    /// <summary>
    /// 进入房间时的镜头动画: the camera moves in to the table.
    /// </summary>
    public void G_CameraAni()
    {
        gameCamera.transform.localPosition = new Vector3(0, 0, -200);
        TweenPosition.Begin(gameCamera.gameObject, cameraAniTime, Vector3.zero);
    }

    /// <summary>
    /// 出牌倒计时结束: the tile in play and the choices on it lapse, and the server plays the turn.
    /// </summary>
    public void DaojishiOver()
    {
        currDeskData.CurrPaiVal = 0;
        uiGameOper.Self.Hide();
        MessageLogic.SendMsg_3_1((byte)PlayerCommState.csTimeout, 2, 0);
    }

    /// <summary>
    /// 算分显示结束: the finished hand is cleared and the seat waits ready for the next one, which
    /// the server is told.
    /// </summary>
    public void G_SuanFenOver()
    {
        MessageLogic.OnSuanFenOver();
        uiGameBegin.Self.ShowReady();
        MessageLogic.SendMsg_3_1((byte)PlayerCommState.csReady, 0, 0);
    }

    /// <summary>
    /// 算分关闭时: when the player's coins are below the current room's minimum, shows the payment
    /// prompt (UIFrmPayOne, index 0), whose close asks for the relief coins (2_30) and leaves the
    /// room; otherwise nothing.
    /// </summary>
    public void showPay()
    {
        RoomType room = Room.GetCurrRoomType();
        if (room != null && !Room.checkCanEnterRoom(Desk.Players[0], room))
        {
            UIManage.Self.GetFrm<UIFrmPayOne>().Show(Desk.Players[0], 0, room);
        }
    }
}
