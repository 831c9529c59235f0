/// <summary>
/// 进出房间操作(2_11)
/// </summary>
public enum BeginOper
{
    Begin = 1,
    Leave = 2,
}
