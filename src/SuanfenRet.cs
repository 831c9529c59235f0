using System.Collections.Generic;

/// <summary>
/// 算分结果: one hand's result as the score panel shows it.
/// </summary>
public class SuanfenRet
{
    /// <summary>
    /// 胡牌者
    /// </summary>
    public int WinnerIndex;
    /// <summary>
    /// 手牌、吃碰杠(100 为扣着的牌)、补花; 0 marks an empty slot.
    /// </summary>
    public byte[] hands;
    public byte[] cpg;
    public byte[] buhua;
    /// <summary>
    /// 番型
    /// </summary>
    public List<FanItem> itemArr = new List<FanItem>();
    /// <summary>
    /// 暴牌 texts of the two seats.
    /// </summary>
    public string[] ani0;
    public string[] ani1;
    /// <summary>
    /// 大飞, per seat.
    /// </summary>
    public bool[] isdafei = new bool[HallConfig.DESK_MAXNUM];
    /// <summary>
    /// 得分, per seat.
    /// </summary>
    public long[] defenlong = new long[HallConfig.DESK_MAXNUM];

    public class FanItem
    {
        public string name;
        public int fan;

        public FanItem(string n, int f)
        {
            name = n;
            fan = f;
        }
    }
}
