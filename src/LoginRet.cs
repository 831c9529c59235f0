/// <summary>
/// 登录回应码(大厅登录 1_1 和游戏登录 1_2)
/// </summary>
public enum LoginRet
{
    SUCCESS = 1,
    CHECKMATCH = 2,
    /// <summary>
    /// 账号已在别处登录
    /// </summary>
    UserState = 3,
    AlreadyLoginHavePWD = 4,
    AlreadyLoginNotPWD = 5,
    NotChangeHall = 6,
    NotBuFeiMa = 7,
}
