using System.Collections;
using UnityEngine;

/// <summary>
/// Short message or wait tip; a positive time hides it after that many seconds, -1 keeps it until Hide.
/// </summary>
public class UIFrmTips : UIFrmBase
{
    [SerializeField]
    private UILabel lbMsg;
    /// <summary>
    /// 等待图标
    /// </summary>
    [SerializeField]
    private GameObject waitIco;

    private int showCount = 0;

    public void Show(string msg)
    {
        Show(msg, -1f, false);
    }

    public void Show(string msg, float time)
    {
        Show(msg, time, false);
    }

    public void Show(string msg, float time, bool showWait)
    {
        base.Show();
        lbMsg.text = msg;
        waitIco.SetActive(showWait);
        // Each Show starts a new count, so an older timer does not hide a newer message.
        showCount++;
        if (time > 0)
        {
            StartCoroutine(hideLater(time, showCount));
        }
    }

    private IEnumerator hideLater(float time, int count)
    {
        yield return new WaitForSeconds(time);
        if (count == showCount)
        {
            Hide();
        }
    }
}
