using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One row of the score panel: the hand's scoring lines, the 大飞 mark and the points won.
/// </summary>
public class uiSfItem : MonoBehaviour
{
    [SerializeField]
    UILabel txtItems;
    [SerializeField]
    UILabel txtDefen;
    [SerializeField]
    GameObject objDafei;

    List<string> lines = new List<string>();

    public void Init(SuanfenRet ret, int idx)
    {
        lines.Clear();
        txtItems.text = string.Empty;
        txtDefen.text = string.Empty;
        objDafei.SetActive(false);
    }

    /// <summary>
    /// 显示第 index 行番型; fanText goes after the name when showBase (基本番数可见) is set.
    /// </summary>
    public void ShowItem(string name, string fanText, int index, bool showBase)
    {
        while (lines.Count <= index)
        {
            lines.Add(string.Empty);
        }
        lines[index] = showBase ? name + "  " + fanText : name;
        txtItems.text = string.Join("\n", lines.ToArray());
    }

    public void ShowDafei()
    {
        objDafei.SetActive(true);
    }

    public void ShowDefen(long defen)
    {
        txtDefen.text = (defen > 0 ? "+" : string.Empty) + defen.ToString();
    }
}
