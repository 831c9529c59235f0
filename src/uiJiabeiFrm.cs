using UnityEngine;

/// <summary>
/// 加倍: the doubling choice shown after the seat intro.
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
        gameObject.SetActive(false);
    }
}
