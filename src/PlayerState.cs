/// <summary>
/// 玩家在牌桌上的状态
/// </summary>
public enum PlayerState
{
    psNormal = 0,
}
