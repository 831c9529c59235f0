using UnityEngine;

/// <summary>
/// 房间说明
/// </summary>
public class UIFrmRoomInfo : UIFrmBase
{
    [SerializeField]
    private UILabel lbDijin;
    [SerializeField]
    private UILabel lbDesc;

    private RoomType room;

    public void Show(int idx)
    {
        base.Show();
        room = Room.RoomList[idx];
        lbDijin.text = room.DiJin.ToString();
        lbDesc.text = room.roomDesc1;
    }

    /// <summary>
    /// Enters the room, or opens the pay screen when the player may not enter it.
    /// </summary>
    public void sm_enter_click()
    {
        Hide();
        if (Room.checkCanEnterRoom(Desk.Players[0], room))
        {
            UIManage.Self.EnterRoom(room, 0, 0);
        }
        else
        {
            UIManage.Self.ShowChongzhi();
        }
    }

    public void sm_close_click()
    {
        Hide();
    }
}
