/// <summary>
/// Asks before leaving the app.
/// </summary>
public class UIFrmExit : UIFrmBase
{
    public void sm_ok_click()
    {
        Hide();
        GameSDK.ExitApp();
    }

    public void sm_close_click()
    {
        Hide();
    }
}
