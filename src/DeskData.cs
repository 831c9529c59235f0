using System.Collections.Generic;

/// <summary>
/// The table's state for the current hand: stake, the tile in play, wildcard and kong tiles, and
/// which seats have already won.
/// </summary>
public class DeskData
{
    /// <summary>
    /// 已胡牌的座位
    /// </summary>
    public bool[] HaveHupai = new bool[HallConfig.DESK_MAXNUM];
    /// <summary>
    /// 当前牌值
    /// </summary>
    public byte CurrPaiVal = 0;
    /// <summary>
    /// 癞子牌
    /// </summary>
    public List<byte> LaiziArr = new List<byte>();
    /// <summary>
    /// 杠牌
    /// </summary>
    public List<byte> GangArr = new List<byte>();

    /// <summary>
    /// 底金: the base stake of the room the player is in (a private room's is its desk's), 0 outside a room.
    /// </summary>
    public int DeskDijin
    {
        get
        {
            RoomType room = Room.GetCurrRoomType();
            if (room == null)
            {
                return 0;
            }
            return Desk.DeskType == 1 ? Desk.Dijin : (int)room.DiJin;
        }
    }
}
