using UnityEngine;

/// <summary>
/// The lobby's background; before login it also shows the start-up part (logo and wait text).
/// </summary>
public class UIFrmBG : UIFrmBase
{
    [SerializeField]
    private GameObject objLogin;

    public void Show(bool showLogin)
    {
        objLogin.SetActive(showLogin);
        base.Show();
    }
}
