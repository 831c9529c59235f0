/// <summary>
/// The player's items.
/// </summary>
public class UIFrmBagItem : UIFrmBase
{
    public void sm_close_click()
    {
        Hide();
    }
}
