/// <summary>
/// 礼包信息(JSON 字符串值)
/// </summary>
public class Login_InputInfo
{
    public string id;   //礼包编号,也是充值的货币类型
    public string m;    //金额
    public string t;    //支付标识
}
