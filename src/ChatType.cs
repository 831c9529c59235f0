/// <summary>
/// 聊天类型(3_11 的语音)
/// </summary>
public enum ChatType
{
    voice = 4,
}
