/*
 * Loads the hall's UI prefabs, head pictures, vehicle and grade textures, and sounds from
 * Resources by joining a fixed folder prefix with a name or id. It places created objects under a
 * given parent at unit scale. Item icons and names come from GameConfig's item list, not
 * Resources. One lazily created instance serves every caller and holds no other state. GetCarObj
 * builds a vehicle object that AddCarToUI then places and sizes.
 */
using UnityEngine;

/// <summary>
/// Loads the hall's screens, pictures and sounds from Resources.
/// </summary>
public class ResHelper
{
    /// <summary>
    /// Folder prefixes under Resources; an id is appended as text, e.g. CarPath + 12 loads
    /// "Cars/12".
    /// </summary>
    private const string FrmPath = "UIPrefabs/";
    private const string HeadPath = "HeadImg/";
    private const string CarPath = "Cars/";
    private const string GradePath = "ItemGrade/";
    private const string SoundPath = "Sounds/";

    private static ResHelper self;
    public static ResHelper Self
    {
        get
        {
            if (self == null)
            {
                self = new ResHelper();
            }
            return self;
        }
    }

    /// <summary>
    /// Instantiates the prefab and adds a UIPanel and a T component when the prefab lacks them, so
    /// any prefab under UIPrefabs can serve as a form of type T.
    /// </summary>
    public T LoadUIFrm<T>(string name) where T : UIFrmBase
    {
        GameObject obj = Object.Instantiate(Resources.Load(FrmPath + name)) as GameObject;
        if (obj.GetComponent<UIPanel>() == null)
        {
            obj.AddComponent<UIPanel>();
        }
        T frm = obj.GetComponent<T>();
        if (frm == null)
        {
            frm = obj.AddComponent<T>();
        }
        return frm;
    }

    /// <summary>
    /// A click-blocking backdrop under parent, a little larger than the screen.
    /// </summary>
    public GameObject AddBackCollider(Transform parent)
    {
        GameObject obj = Object.Instantiate(Resources.Load(FrmPath + "backCollider")) as GameObject;
        Transform t = obj.transform;
        t.parent = parent;
        t.localScale = Vector3.one;
        t.localPosition = Vector3.zero;
        UISprite sp = t.Find("backCollider").GetComponent<UISprite>();
        // The extra 5 makes the backdrop slightly larger than the normal screen, e.g. 1280 becomes
        // 1285, so no edge strip is left uncovered.
        sp.width = UIFrmBase.normalScreenWidth + 5;
        sp.height = UIFrmBase.normalScreenHeight + 5;
        // The collider is sized to match the sprite so the whole backdrop catches clicks.
        sp.GetComponent<BoxCollider>().size = new Vector3(sp.width, sp.height, 0);
        return obj;
    }

    public void AddCarToUI(int motoringId, GameObject car, Transform parent, int width, int height)
    {
        // Same as the full overload with no offset.
        AddCarToUI(motoringId, car, parent, width, height, 0, 0);
    }

    /// <summary>
    /// Puts the vehicle under parent at the given size, offset by (x, y).
    /// </summary>
    public void AddCarToUI(int motoringId, GameObject car, Transform parent, int width, int height, int x, int y)
    {
        // A null car, as GetCarObj returns when there is no picture, is skipped.
        if (car == null)
        {
            return;
        }
        Transform t = car.transform;
        t.parent = parent;
        t.localScale = Vector3.one;
        t.localPosition = new Vector3(x, y, 0);
        UITexture tex = car.GetComponent<UITexture>();
        tex.width = width;
        tex.height = height;
    }

    /// <summary>
    /// The item's grade mark as a child of parent, or null when the item has none.
    /// </summary>
    public Transform AddItemGradeToUI(int itemId, Transform parent, int width, int height)
    {
        Texture mark = Resources.Load(GradePath + itemId) as Texture;
        if (mark == null)
        {
            return null;
        }
        GameObject obj = new GameObject("grade");
        Transform t = obj.transform;
        t.parent = parent;
        t.localScale = Vector3.one;
        t.localPosition = Vector3.zero;
        UITexture tex = obj.AddComponent<UITexture>();
        tex.mainTexture = mark;
        // The mark is a third of the given size by integer division, e.g. 100 by 100 gives 33 by
        // 33.
        tex.width = width / 3;
        tex.height = height / 3;
        return t;
    }

    public void AddItemToUI(int itemId, UITexture target, int size)
    {
        ItemSrc item = GameConfig.SrcItemList.GetSrcItemById(itemId);
        // An unknown item id clears the texture but the size is still set.
        target.mainTexture = item != null ? item.GetItemIco() : null;
        target.width = size;
        target.height = size;
    }

    /// <summary>
    /// A new vehicle object (a UITexture with its picture), or null when there is no picture.
    /// </summary>
    public GameObject GetCarObj(int motoringId)
    {
        Texture pic = Resources.Load(CarPath + motoringId) as Texture;
        if (pic == null)
        {
            return null;
        }
        GameObject car = new GameObject("car" + motoringId);
        car.AddComponent<UITexture>().mainTexture = pic;
        return car;
    }

    /// <summary>
    /// A built-in head picture; an unknown name gives head "1".
    /// </summary>
    public Texture GetHeadImg(string name)
    {
        Texture tex = null;
        if (!string.IsNullOrEmpty(name))
        {
            tex = Resources.Load(HeadPath + name) as Texture;
        }
        // Covers both an empty name and a name with no matching picture.
        if (tex == null)
        {
            tex = Resources.Load(HeadPath + "1") as Texture;
        }
        return tex;
    }

    public string GetItemName(int itemId)
    {
        ItemSrc item = GameConfig.SrcItemList.GetSrcItemById(itemId);
        return item != null ? item.SrcName : string.Empty;
    }

    public AudioClip LoadSound(string name)
    {
        AudioClip clip = Resources.Load(SoundPath + name) as AudioClip;
        if (clip != null)
        {
            // The clip is renamed to the requested name, without the "Sounds/" prefix.
            clip.name = name;
        }
        return clip;
    }
}
