/*
 * Loads the achievement table from the Config/Achieve asset when the class is first used, and
 * finds the level that a progress value belongs to.
 */
using System.Collections.Generic;

/// <summary>
/// 成就配置
/// </summary>
public class AchieveConfig
{
    public static List<Ach> AchList = XMlDesSer.XmlDeserialize<List<Ach>>(HallResHelper.LoadTexgAsset("Config/Achieve").text);

    /// <summary>
    /// 当前进度所在的等级: 第一个未达到的等级, 全部达到时为最高等级
    /// </summary>
    public static AchieveType GetAchieveType(achieve a)
    {
        Ach ach = AchList.Find(item => item.ID == a.id);
        if (ach == null)
        {
            return null;
        }
        foreach (AchieveType t in ach.Types)
        {
            // Levels are tried in list order. With targets 10 and 50 and progress 30, level 10 is
            // passed and 50 is returned. Progress 60 falls through to 50.
            if (a.val < t.Val)
            {
                return t;
            }
        }
        return ach.Types[ach.Types.Count - 1];
    }
}
