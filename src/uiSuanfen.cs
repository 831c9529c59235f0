/*
 * Gives the first instance to wake a static handle and passes the panel's show, hide and per-hand
 * result calls on to its uiFenFrm.
 */
using UnityEngine;

/// <summary>
/// 算分: holds the score panel.
/// </summary>
public class uiSuanfen : MonoBehaviour
{
    private static uiSuanfen self = null;
    public static uiSuanfen Self
    {
        get { return self; }
    }
    [SerializeField]
    uiFenFrm fenFrm;

    void Awake()
    {
        // A later instance does not replace Self.
        if (self == null)
            self = this;
    }

    /// <summary>
    /// 显示或关闭算分面板
    /// </summary>
    public void ShowSuanfen(bool show)
    {
        if (show)
        {
            // Opens the panel with no hand's result, unlike the SuanfenRet overload.
            fenFrm.Show(null);
        }
        else
        {
            fenFrm.Hide();
        }
    }

    /// <summary>
    /// 显示一局的算分
    /// </summary>
    public void ShowSuanfen(SuanfenRet ret)
    {
        fenFrm.Show(ret);
    }
}
