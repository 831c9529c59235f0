/// <summary>
/// 渠道插件
/// </summary>
public class Plugins
{
    /// <summary>
    /// 大于 0 表示通过渠道插件登录
    /// </summary>
    public static int LoginSp = 0;
}
