/*
 * Holds item definitions. GetSrcItemById returns the first item with a matching Srcid, or null.
 */
using System.Collections.Generic;

/// <summary>
/// 物品配置
/// </summary>
public class SrcItemConfig
{
    public List<ItemSrc> ItemList = new List<ItemSrc>();

    public ItemSrc GetSrcItemById(int id)
    {
        return ItemList.Find(item => item.Srcid == id);
    }
}
