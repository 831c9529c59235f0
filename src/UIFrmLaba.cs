using UnityEngine;

/// <summary>
/// The lobby's broadcast ("horn") bar: the latest horn message; its button opens the send box.
/// </summary>
public class UIFrmLaba : UIFrmBase
{
    [SerializeField]
    private UILabel lbMsg;

    void Awake()
    {
        MessageLogic.event_DecodeMsg_2_72 += new Event_DecodeMsg_2_72(MessageLogic_event_DecodeMsg_2_72);
    }

    void OnDestroy()
    {
        MessageLogic.event_DecodeMsg_2_72 -= new Event_DecodeMsg_2_72(MessageLogic_event_DecodeMsg_2_72);
    }

    void MessageLogic_event_DecodeMsg_2_72(string nick, string msg)
    {
        lbMsg.text = nick + "：" + msg;
    }

    public void sm_send_click()
    {
        UIManage.Self.GetFrm<UIfrmSendLaba>().Show();
    }
}
