/// <summary>
/// 领奖类型
/// </summary>
public enum PrizeType
{
    pLogin = 1,         //登录奖励
    pVip = 2,           //VIP奖励
    pWangHuStreak = 3,  //王胡连胜奖励
}
