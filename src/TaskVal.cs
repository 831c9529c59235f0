/// <summary>
/// 玩家数据变化的类型(Desk.event_DeskPlayerChangeInfo)
/// </summary>
public enum TaskVal
{
    pBuyItem = 1,   //购买物品
    pChongZhi = 2,  //充值
    pCost = 3,      //消费
}
