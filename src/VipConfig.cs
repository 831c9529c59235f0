/// <summary>
/// VIP 配置, 等级按积分升序
/// </summary>
public class VipConfig
{
    public Vip[] VipInfo;

    /// <summary>
    /// 积分所在的等级, 低于最低等级时返回 null
    /// </summary>
    public Vip GetVip(int points)
    {
        Vip ret = null;
        for (int i = 0; i < VipInfo.Length; i++)
        {
            if (points >= VipInfo[i].MinVal)
            {
                ret = VipInfo[i];
            }
        }
        return ret;
    }

    /// <summary>
    /// 下一等级, 已是最高等级时返回 null
    /// </summary>
    public Vip VipGetNextVip(Vip cur)
    {
        int idx = System.Array.IndexOf(VipInfo, cur);
        if (idx < 0 || idx + 1 >= VipInfo.Length)
        {
            return null;
        }
        return VipInfo[idx + 1];
    }
}
