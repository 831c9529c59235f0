/// <summary>
/// 大厅的常量文字
/// </summary>
public class ConstString
{
    public static ConstStr Constring = XMlDesSer.XmlDeserialize<ConstStr>(HallResHelper.LoadTexgAsset("Config/ConstString").text);

    /// <summary>
    /// 货币名称, 下标为货币类型(Player.m_CoinN)
    /// </summary>
    public static string[] CoinName = { "金币", "赖豆", "钻石", "魅力", "积分", "兑换券", "VIP经验", "奖券" };

    /// <summary>
    /// 数量单位, 下标为 10 的幂
    /// </summary>
    public static string[] coinScale = { "", "十", "百", "千", "万", "十万", "百万", "千万", "亿" };

    public static DuanYuConfig DuanYuList = XMlDesSer.XmlDeserialize<DuanYuConfig>(HallResHelper.LoadTexgAsset("Config/DuanYu").text);
}
