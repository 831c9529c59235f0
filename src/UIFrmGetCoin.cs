using UnityEngine;

/// <summary>
/// The coins a finished task gave.
/// </summary>
public class UIFrmGetCoin : UIFrmBase
{
    [SerializeField]
    private UILabel lbCoin;

    public void Show(int coinVal)
    {
        lbCoin.text = coinVal.ToString();
        base.Show();
    }

    public void sm_ok_click()
    {
        Hide();
    }
}
