/// <summary>
/// The lobby's broadcast ("horn") bar; its button opens the send box.
/// </summary>
public class UIFrmLaba : UIFrmBase
{
    public void sm_send_click()
    {
        UIManage.Self.GetFrm<UIfrmSendLaba>().Show();
    }
}
