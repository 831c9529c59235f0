/*
 * Shows each room's base stake on its label and sends the three room buttons through EnterRoom,
 * which enters the room or opens its info screen. The private room button opens the chartered room
 * screen instead.
 */
using UnityEngine;

/// <summary>
/// 大厅房间列表
/// </summary>
public class UIFrmRoom : UIFrmBase
{
    /// <summary>
    /// 每个房间的底金
    /// </summary>
    [SerializeField]
    private UILabel[] lbRooms;

    public override void Show()
    {
        base.Show();
        // Fills only as many labels as there are both labels and rooms; labels beyond the room
        // count keep their text.
        for (int i = 0; i < lbRooms.Length && i < Room.RoomList.Count; i++)
        {
            lbRooms[i].text = Room.RoomList[i].DiJin.ToString();
        }
    }

    public void sm_room0_click()
    {
        EnterRoom(0);
    }

    public void sm_room1_click()
    {
        EnterRoom(1);
    }

    public void sm_room2_click()
    {
        EnterRoom(2);
    }

    public void sm_baofang_click()
    {
        UIManage.Self.ShowUIFrmCharteredRoom();
    }

    /// <summary>
    /// A room the player may not enter opens its info screen instead.
    /// </summary>
    private void EnterRoom(int idx)
    {
        RoomType room = Room.RoomList[idx];
        if (Room.checkCanEnterRoom(Desk.Players[0], room))
        {
            UIManage.Self.EnterRoom(room, 0, 0);
        }
        else
        {
            UIManage.Self.ShowRoomInfo(idx);
        }
    }
}
