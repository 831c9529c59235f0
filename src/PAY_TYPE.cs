/// <summary>
/// 充值到账的货币类型
/// </summary>
public enum PAY_TYPE
{
    yybw = 1,   //赖豆
}
