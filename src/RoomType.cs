/// <summary>
/// 房间(配置行)
/// </summary>
public class RoomType
{
    public int RoomIndex;
    public int RoomId;
    public long DiJin;          //底金
    /// <summary>
    /// Entry needs m_Coin0 &gt;= MinCoin, see Room.checkCanEnterRoom.
    /// </summary>
    public long MinCoin;        //进入需要的金币
    public bool IsCreate;       //可以创建包房
    public int max_Dijing;      //最大底金倍数
    public string roomDesc1;
}
