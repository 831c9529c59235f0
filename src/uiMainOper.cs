using UnityEngine;

/// <summary>
/// The table's state controls: 1 shows the spectator (观战) mark, 3 the auto-play (托管) control.
/// </summary>
public class uiMainOper : MonoBehaviour
{
    private static uiMainOper self = null;
    public static uiMainOper Self
    {
        get { return self; }
    }
    [SerializeField]
    GameObject objGuanzhan;
    [SerializeField]
    GameObject objTuoguan;

    void Awake()
    {
        if (self == null)
            self = this;
        ShowGameOper(0);
    }

    public void ShowGameOper(int mode)
    {
        objGuanzhan.SetActive(mode == 1);
        objTuoguan.SetActive(mode == 3);
    }

    /// <summary>
    /// 取消托管
    /// </summary>
    public void sm_tuoguan_click()
    {
        uiDaojishi.Self.IsAutoState = false;
        ShowGameOper(0);
    }
}
