/// <summary>
/// 桌子事件: type 1 创建/进入成功, 100 失败
/// </summary>
public delegate void Event_Desk(int type, string desc);
