/// <summary>
/// 登录礼包回复
/// </summary>
public class Json_GetPrize_LoginPrize
{
    /// <summary>
    /// arr11 and arr12 each hold one pack; arr13 holds several.
    /// </summary>
    public Login_InputInfo arr11;
    public Login_InputInfo arr12;
    public Login_InputInfo[] arr13;
}
