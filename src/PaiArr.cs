using System.Collections.Generic;

/// <summary>
/// The tiles on the table.
/// </summary>
public static class PaiArr
{
    static List<Majiang> allPai = new List<Majiang>();

    public static void Add(Majiang pai)
    {
        allPai.Add(pai);
    }

    public static void Remove(Majiang pai)
    {
        allPai.Remove(pai);
    }

    /// <summary>
    /// 操作超时后恢复所有牌的颜色
    /// </summary>
    public static void ReColor()
    {
        foreach (Majiang pai in allPai)
        {
            pai.ReColor();
        }
    }
}
