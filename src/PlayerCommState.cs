/// <summary>
/// 玩家通信状态(3_1)
/// </summary>
public enum PlayerCommState
{
    /// <summary>
    /// Values start at 2; 0 and 1 match no member here.
    /// </summary>
    csPlayerOffline = 2,
    csJiabei = 3,       //加倍的选择, p2 为倍数
    csTimeout = 4,      //倒计时到了, p2 为倒计时类型, 由服务器代打
    csReady = 5,        //算分结束, 准备下一局
}
