/// <summary>
/// 牌桌状态(event_GameState)
/// </summary>
public enum GameState
{
    /// <summary>
    /// 发牌结束
    /// </summary>
    GS_DISPATCH_FINISH = 3,
}
