/// <summary>
/// 玩家通信状态(3_1)
/// </summary>
public enum PlayerCommState
{
    csPlayerOffline = 2,
}
