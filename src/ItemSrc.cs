/*
 * An item config row that is also copied for each held stack, with its Count; the icon texture
 * loads once per instance.
 */
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// 物品(配置行), 也用作背包里的一叠物品
/// </summary>
public class ItemSrc
{
    public int Srcid;
    public int SrcType;     //类别, 2 礼物
    public string SrcName;
    public string SrcDesc;
    public string ico;      //图标名(Resources/Icon 下)
    public int Count;       //数量

    [XmlIgnore]
    private Texture Texture = null;

    public Texture GetItemIco()
    {
        if (Texture == null)
        {
            // The texture is loaded on the first call and cached. If the resource is missing, it
            // stays null and the next call tries again.
            Texture = Resources.Load("Icon/" + ico) as Texture;
        }
        return Texture;
    }
}
