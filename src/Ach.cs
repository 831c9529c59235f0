using System.Collections.Generic;

/// <summary>
/// 成就(配置行): 编号和按目标值升序的各等级
/// </summary>
public class Ach
{
    public int ID;
    public List<AchieveType> Types = new List<AchieveType>();
}
