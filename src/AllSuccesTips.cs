using System.Collections;
using UnityEngine;

/// <summary>
/// A short text that hides itself after its time.
/// </summary>
public class AllSuccesTips : UIFrmBase
{
    [SerializeField]
    private UILabel lbMsg;

    private int showId;

    public void Show(string val, int stoptime)
    {
        lbMsg.text = val;
        base.Show();
        // Each Show restarts the time; an earlier timer finds its id outdated and does nothing.
        showId++;
        StartCoroutine(hideLater(showId, stoptime));
    }

    private IEnumerator hideLater(int id, float time)
    {
        yield return new WaitForSeconds(time);
        if (id == showId)
        {
            Hide();
        }
    }
}
