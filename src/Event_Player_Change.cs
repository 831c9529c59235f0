/// <summary>
/// 玩家数据变化
/// </summary>
public delegate void Event_Player_Change(Player p, int type);
