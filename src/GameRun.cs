using UnityEngine;

/// <summary>
/// The game scene's keeper: shows and hides the table, resets it for a new hand, runs the camera
/// intro, takes the ends of the countdown and of the score display, and shows the horn and the
/// items used at the table.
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
    }

    void OnDestroy()
    {
        MessageLogic.event_DecodeMsg_2_72 -= new Event_DecodeMsg_2_72(MessageLogic_event_DecodeMsg_2_72);
        MessageLogic.event_DecodeMsg_2_73 -= new Event_DecodeMsg_2_73(MessageLogic_event_DecodeMsg_2_73);
        if (self == this)
            self = null;
    }

    /// <summary>
    /// 喇叭: 在牌桌上时滚动显示
    /// </summary>
    void MessageLogic_event_DecodeMsg_2_72(string nick, string msg)
    {
        if (UIManage.Self.CurrScene == 1)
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
    /// 出牌倒计时结束: the tile in play and the choices on it lapse.
    /// </summary>
    public void DaojishiOver()
    {
        currDeskData.CurrPaiVal = 0;
        uiGameOper.Self.Hide();
    }

    /// <summary>
    /// 算分显示结束: the finished hand is cleared and the seat waits ready for the next one.
    /// </summary>
    public void G_SuanFenOver()
    {
        MessageLogic.OnSuanFenOver();
        uiGameBegin.Self.ShowReady();
    }

    /// <summary>
    /// 算分关闭时: a player left without the coins the room asks for gets the payment prompt; closing
    /// it claims the relief coins and leaves the room.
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
