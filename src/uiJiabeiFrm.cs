using UnityEngine;

/// <summary>
/// 加倍: the doubling choice shown after the seat intro; the choice, or no choice when the
/// countdown hides it, goes to the server.
/// </summary>
public class uiJiabeiFrm : MonoBehaviour
{
    void Awake()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        if (gameObject.activeSelf)
            MessageLogic.SendMsg_3_1((byte)PlayerCommState.csJiabei, 1, 0);
        gameObject.SetActive(false);
    }

    public void sm_jiabei_click()
    {
        Choose(2);
    }

    public void sm_bujiabei_click()
    {
        Choose(1);
    }

    void Choose(int bei)
    {
        MessageLogic.SendMsg_3_1((byte)PlayerCommState.csJiabei, bei, 0);
        gameObject.SetActive(false);
        uiGameBegin.Self.HideJiabei();
    }
}
