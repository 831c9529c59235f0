using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One tile: its face sprite is named after its value, face down it shows only its back, and the
/// wildcard (癞子) and kong (杠) marks show when its value is in those lists.
/// </summary>
public class Majiang : MonoBehaviour
{
    [SerializeField]
    UISprite face;
    [SerializeField]
    GameObject back;
    [SerializeField]
    GameObject laizi;
    [SerializeField]
    GameObject gang;

    byte paiVal = 0;

    void Awake()
    {
        PaiArr.Add(this);
        back.SetActive(false);
        laizi.SetActive(false);
        gang.SetActive(false);
    }

    void OnDestroy()
    {
        PaiArr.Remove(this);
    }

    /// <summary>
    /// 牌值
    /// </summary>
    public byte PaiVal
    {
        set
        {
            paiVal = value;
            face.spriteName = "pai" + value.ToString();
        }
    }

    /// <summary>
    /// 扣牌: true shows the back only.
    /// </summary>
    public bool TurnRound
    {
        set
        {
            face.gameObject.SetActive(!value);
            back.SetActive(value);
        }
    }

    /// <summary>
    /// 标出癞子和杠牌
    /// </summary>
    public void SetLaizi(List<byte> laiziArr, List<byte> gangArr)
    {
        laizi.SetActive(laiziArr != null && laiziArr.Contains(paiVal));
        gang.SetActive(gangArr != null && gangArr.Contains(paiVal));
    }

    /// <summary>
    /// 恢复颜色
    /// </summary>
    public void ReColor()
    {
        face.color = Color.white;
    }
}
