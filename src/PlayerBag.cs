/*
 * Holds two item lists, held items and received gifts, and searches each one in order by Srcid. A
 * miss returns null, and a duplicated Srcid yields the first match.
 */
using System.Collections.Generic;

/// <summary>
/// 玩家背包: 持有的物品和收到的礼物
/// </summary>
public class PlayerBag
{
    public List<ItemSrc> ItemList = new List<ItemSrc>();
    public List<ItemSrc> RevItemList = new List<ItemSrc>();

    public ItemSrc FindItem(int itemid)
    {
        return ItemList.Find(item => item.Srcid == itemid);
    }

    /// <summary>
    /// 收到的该物品, 没有时返回 null
    /// </summary>
    public ItemSrc GetRevItemCountByID(int srcid)
    {
        return RevItemList.Find(item => item.Srcid == srcid);
    }
}
