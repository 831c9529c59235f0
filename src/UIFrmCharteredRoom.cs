/*
 * A frame for creating private rooms, with up to three rows filled from Room.RoomList. Each row
 * shows a base stake times a multiplier that the add and sub buttons cycle between 1 and
 * max_Dijing. A create button enters the room with that multiplier and sets isCreateing. The desk
 * event then either closes the frame and shows the room number, or shows the error and leaves the
 * game once that tip is closed. The event is subscribed in Init and removed in OnDestroy.
 */
using UnityEngine;

public class UIFrmCharteredRoom : UIFrmBase
{

    [SerializeField]
    private UIPlayAnimation[] btnAdds;
	
    [SerializeField]
    private UIPlayAnimation[] btnSubs;

    [SerializeField]
    private UIPlayAnimation[] btnCreates;

    [SerializeField]
    private UIInput[] InptDijins;

    [SerializeField]
    UILabel[] lbDescs;

    [SerializeField]
    UILabel[] lbTip;
	
    private long[] DiJing;
    private int[] maxAdd;

	private const int RoomNum=3;
    /// <summary>
    /// True between a create request and the next desk event of type 1 or 100; the room number tip
    /// appears only while it is set.
    /// </summary>
    private bool isCreateing;
    
    /// <summary>
    /// Caches each create button's background sprite after the first lookup.
    /// </summary>
    private UISprite[] btnBackImg = new UISprite[RoomNum];

    protected override void Init()
    {
        base.Init();
        MessageLogic.event_Desk += new Event_Desk(MessageLogic_event_Desk);
    }

    #region MessageCenter Event
    private void MessageLogic_event_Desk(int type, string desc)
    {
        if (type == 1)
        {
            // The room number tip needs both a positive desk password and a create request from
            // this frame.
            if (Desk.DeskPwd > 0 && isCreateing)
            {
                Hide();
                UIManage.Self.GetFrm<UIFrmGirlTips>().Show(1, string.Format(ConstString.Constring.strBaoFangHao, Desk.DeskPwd));
            }
            isCreateing = false;
        }
        else if (type == 100)
        {
            UIFrmGirlTips frmtip = UIManage.Self.GetFrm<UIFrmGirlTips>();
            frmtip.Show(1, desc, 1);
            // The base class clears hide handlers after they fire, so LeaveGame runs once when
            // this tip closes.
            frmtip.eventFrmHide += new UIFrmDone(frmtip_eventFrmHide);
            isCreateing = false;
        }
    }

    

    private void frmtip_eventFrmHide()
    {
        UIManage.Self.LeaveGame();
    }
    #endregion

    public override void Show()
    {
        base.Show();
        ShowInit();
    }

    private void ShowInit()
    {
		int len = RoomNum;
        bool isCanCreate = false;
		// Uses at most three rows, fewer when RoomList is shorter.
		if (len > Room.RoomList.Count)
		{
			len = Room.RoomList.Count;
		}
        // The stakes and multipliers are rebuilt on every show, so each multiplier restarts at 1.
        DiJing = new long[len];
        maxAdd = new int[len];

        for (int i = 0; i < len; i++)
        {
            DiJing[i] = Room.RoomList[i].DiJin;
            maxAdd[i] = 1;
            // A row is creatable only if the room allows creation and checkCanEnterRoom accepts
            // the first player.
            isCanCreate = Room.RoomList[i].IsCreate;
            if (isCanCreate)
            {
                isCanCreate = Room.checkCanEnterRoom(Desk.Players[0], Room.RoomList[i]);
            }
            SetbtnCreateState(i, isCanCreate);            
            btnAdds[i].enabled = Room.RoomList[i].IsCreate;
            btnSubs[i].enabled = Room.RoomList[i].IsCreate;
            InptDijins[i].value = DiJing[i].ToString();
            lbDescs[i].text = Room.RoomList[i].roomDesc1;
        }
        lbTip[0].text = ConstString.Constring.strBaoFangTip1 + "\n" + ConstString.Constring.strBaoFangTip2;
        // The scale is set again on every show.
        transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
    }

    private void SetbtnCreateState(int idx, bool state)
    {
        if (btnBackImg[idx]== null)
        {
            btnBackImg[idx] = btnCreates[idx].transform.Find("animation/back/root/Background").GetComponent<UISprite>();
        }
        if (state)
        {
            btnBackImg[idx].spriteName = "anniu_1";
        }
        else
        {
            btnBackImg[idx].spriteName = "anniu_3";
        }
        // Turning off the collider stops clicks on a disabled create button as well as greying it.
        btnCreates[idx].GetComponent<Collider>().enabled = state;
    }

    public void btnCloseOnClick()
    {
        Hide();
        UIManage.Self.ShowRoom();
    }

    private void btnAddsOnClick(int index)
    {
        // Cycles upward with wraparound. For example, with max_Dijing 5: 4 gives 5, and 5 gives 5
        // % 5 + 1 = 1. With DiJin 100 and a multiplier of 3, the input shows 300.
        maxAdd[index] = maxAdd[index] % Room.RoomList[index].max_Dijing + 1;
        InptDijins[index].value = (Room.RoomList[index].DiJin * maxAdd[index]).ToString();

    }

    private void btnSubsOnClick(int index)
    {
        // Cycles downward: 1 drops to 0 and wraps to max_Dijing.
        maxAdd[index] = maxAdd[index] - 1;
        if (maxAdd[index] <= 0)
        {
            maxAdd[index] = Room.RoomList[index].max_Dijing;
        }
        InptDijins[index].value = (Room.RoomList[index].DiJin * maxAdd[index]).ToString();
    }


    public void btnAdd1OnClick()
    {
        btnAddsOnClick(0);

    }

    public void btnAdd2OnClick()
    {
        btnAddsOnClick(1);
    }

    public void btnAdd3OnClick()
    {
        btnAddsOnClick(2);
    }

    public void btnSub1OnClick()
    {
        btnSubsOnClick(0);
    }

    public void btnSub2OnClick()
    {
        btnSubsOnClick(1);
    }

    public void btnSub3OnClick()
    {
        btnSubsOnClick(2);
    }


    public void btnCreate1OnClick()
    {
        CreateDesk(0);
    }

    public void btnCreate2OnClick()
    {
        CreateDesk(1);
    }

    public void btnCreate3OnClick()
    {
        CreateDesk(2);
    }

    public void btnFindOnClick()
    {
        UIManage.Self.ShowFrmFindDesk();
    }

    private void CreateDesk(int index)
    {
        // No room can be created while a game is in progress.
        if (MessageLogic.IsInGameing)
        {
            UIFrmGirlTips girl = UIManage.Self.GetFrm<UIFrmGirlTips>();
            girl.Show(2, ConstString.Constring.strRoomInGameCreateFalse, 1);
            return;
        }
        if (Room.RoomList[index].IsCreate)
        {
            if (Room.checkCanEnterRoom(Desk.Players[0], Room.RoomList[index]))
            {
                // The multiplier is passed as a byte, and isCreateing is set so the later desk
                // event can show the room number.
                UIManage.Self.EnterRoom(Room.RoomList[index], (byte)maxAdd[index], 0);
                isCreateing = true;
            }
            else
            {
                UIFrmGirlTips girl = UIManage.Self.GetFrm<UIFrmGirlTips>();
                girl.Show(2, ConstString.Constring.strRoomCreateFalse, 1);
            }
        }
    }

    private void OnDestroy()
    {
        // Removes the handler that was added in Init, so a destroyed frame no longer receives desk
        // events.
        MessageLogic.event_Desk -= new Event_Desk(MessageLogic_event_Desk);
    }

}
