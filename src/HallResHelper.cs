using UnityEngine;

/// <summary>
/// 大厅资源加载
/// </summary>
public class HallResHelper
{
    /// <summary>
    /// 加载文本资源(Resources 下的路径,不带扩展名)
    /// </summary>
    public static TextAsset LoadTexgAsset(string path)
    {
        return Resources.Load(path) as TextAsset;
    }
}
