/// <summary>
/// 当前所在房间, roomIndex 为 -1 表示不在房间
/// </summary>
public class CurrRoomInfo
{
    public int roomIndex = -1;
}
