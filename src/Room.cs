/*
 * Keeps the room list, deserialized from the Config/Room asset by the static initializer, and the
 * current room, which is found by matching its roomIndex against RoomIndex.
 */
using System.Collections.Generic;

/// <summary>
/// 房间列表和当前房间
/// </summary>
public class Room
{
    public static List<RoomType> RoomList = XMlDesSer.XmlDeserialize<List<RoomType>>(HallResHelper.LoadTexgAsset("Config/Room").text);

    public static CurrRoomInfo currRoomInfo = new CurrRoomInfo();

    /// <summary>
    /// 玩家的金币够进入该房间
    /// </summary>
    public static bool checkCanEnterRoom(Player p, RoomType room)
    {
        // Equal coin is enough, so 100 coins pass a MinCoin of 100.
        return p.m_Coin0 >= room.MinCoin;
    }

    /// <summary>
    /// 当前所在房间, 不在房间时返回 null
    /// </summary>
    public static RoomType GetCurrRoomType()
    {
        return RoomList.Find(r => r.RoomIndex == currRoomInfo.roomIndex);
    }
}
