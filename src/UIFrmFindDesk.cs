/// <summary>
/// Finding a private room (desk) by its number, typed in UIFrmInputNum.
/// </summary>
public static class UIFrmFindDesk
{
    public static bool CheckDeskPwdRet(string val)
    {
        int pwd;
        return int.TryParse(val, out pwd) && pwd > 0;
    }

    /// <summary>
    /// Joins the desk with that number in the first room that has private rooms.
    /// </summary>
    public static void InputNumFinish(string val)
    {
        RoomType room = null;
        foreach (RoomType r in Room.RoomList)
        {
            if (r.IsCreate)
            {
                room = r;
                break;
            }
        }
        if (room == null && Room.RoomList.Count > 0)
        {
            room = Room.RoomList[0];
        }
        UIManage.Self.EnterRoom(room, 0, int.Parse(val));
    }
}
