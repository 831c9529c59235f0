/// <summary>
/// 玩家数据变化的类型(Desk.event_DeskPlayerChangeInfo)
/// </summary>
public enum TaskVal
{
    /// <summary>
    /// Sent as the int type argument of Player.UpdatePlayerCoin.
    /// </summary>
    pInfo = 0,      //服务器发来的玩家数据(3_7)
    pBuyItem = 1,   //购买物品
    pChongZhi = 2,  //充值
    pCost = 3,      //消费
}
