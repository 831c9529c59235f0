using UnityEngine;

/// <summary>
/// The player's action choices on a tile; they lapse when the countdown ends.
/// </summary>
public class uiGameOper : MonoBehaviour
{
    private static uiGameOper self = null;
    public static uiGameOper Self
    {
        get { return self; }
    }

    void Awake()
    {
        if (self == null)
            self = this;
        Hide();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 操作倒计时结束: the server plays the choice
    /// </summary>
    public void DaojishiOver()
    {
        Hide();
        MessageLogic.SendMsg_3_1((byte)PlayerCommState.csTimeout, 1, 0);
    }
}
