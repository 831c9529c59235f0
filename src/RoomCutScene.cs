/// <summary>
/// 0 在大厅, 1 游戏中
/// </summary>
public enum RoomCutScene
{
    inHall = 0,
    inGame = 1,
}
