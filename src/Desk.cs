/// <summary>
/// 当前桌子
/// </summary>
public class Desk
{
    /// <summary>
    /// Created when the class is first used: DESK_MAXNUM players, each with PlayerIndex equal to
    /// its slot. Slot 0 is the one GameRun and HostInput treat as the player's own.
    /// </summary>
    public static Player[] Players = NewPlayers();

    public static int DeskPwd;      //包房号
    public static int DeskType;     //0 普通桌, 1 包房
    public static int Owner;        //包房房主的 Uid
    public static int Dijin;        //桌子的底金, 包房的由房主设置

    /// <summary>
    /// 玩家数据变化
    /// </summary>
    public static event Event_Player_Change event_DeskPlayerChangeInfo;

    private static Player[] NewPlayers()
    {
        Player[] players = new Player[HallConfig.DESK_MAXNUM];
        for (int i = 0; i < players.Length; i++)
        {
            players[i] = new Player() { PlayerIndex = i };
        }
        return players;
    }

    /// <summary>
    /// Raises event_DeskPlayerChangeInfo only when a handler is attached; with none, the change is
    /// dropped.
    /// </summary>
    public static void PlayerChange(Player p, int type)
    {
        if (event_DeskPlayerChangeInfo != null)
        {
            event_DeskPlayerChangeInfo(p, type);
        }
    }

    /// <summary>
    /// 服务器座位号对应的玩家位置, 没有时为 0
    /// </summary>
    public static byte GetPlayerIndexBySiteId(byte siteId)
    {
        for (int i = 0; i < Players.Length; i++)
        {
            if (Players[i].Siteid == siteId)
            {
                return (byte)i;
            }
        }
        // No matching site returns 0. When several players share a site, the lowest slot wins.
        return 0;
    }
}
