/*
 * Runs the in-game chat panel. Awake registers the instance in Self, subscribes to
 * MessageLogic.event_Chat and hides the panel; OnDestroy removes the handler. The preset phrase
 * labels are built lazily on the first ShowChatPanel. Clicking a phrase sends it through the
 * static SendChatMsg, which works through Self, so an instance must have woken first. Incoming
 * chat events go to AddChat, which shows the text in a per-seat chat box and, for preset phrases,
 * plays that phrase's sound.
 */
using UnityEngine;

public  class UIFrmGameChat : MonoBehaviour {
    [SerializeField]
    UIPanel PanelDuanYu;
    [SerializeField]
    UILabel UILabelDuanYu;

    [SerializeField]
    GameObject ObjCenter;
    
    //偏移值
    const float DuanYuBeginX=-190; 
    const float DuanYuBeginY=62;
    const float DuanYuSpace=36;

    [SerializeField]
    uichatboxItem[] chatBoxArr;

    public static UIFrmGameChat Self = null;
    bool IsInit = false;
    /// <summary>
    /// Kept in MessageLogic.Time_Server units and set only after a message has actually been sent.
    /// </summary>
    int LastSendChatTime = 0;//上次发言时间
    // Use this for initialization
    void Awake()
    {
         Self = this; 
        // Paired with the removal in OnDestroy. Delegates built from the same instance method
        // compare equal, so the new delegate there still removes this one.
        MessageLogic.event_Chat += new Event_Chat(MessageLogic_event_Chat);
        HiddenChatPanel();
    }

    void MessageLogic_event_Chat(int type, int type2, int siteIndex, int frmId, string msg)
    {
        AddChat(type, type2, siteIndex, frmId, msg);
    }

    public void ShowChatPanel()
    {
        ObjCenter.SetActive(true);
        // Guards the phrase labels so that showing the panel again does not clone a second set.
        if (!IsInit)
        {
            InitDuanYu();
            IsInit = true;
        }
    }

    /// <summary>
    /// 隐藏聊天面板
    /// </summary>
    public void HiddenChatPanel()
    {
        ObjCenter.SetActive(false);
    }
    public void CloseMe()
    {
        HiddenChatPanel();
    }

    void OnDestroy()
    {
        MessageLogic.event_Chat -= new Event_Chat(MessageLogic_event_Chat);
    }

    /// <summary>
    /// 不能聊天提示
    /// </summary>
    public void NoChat(int jinyan, Player usePlayer)
    {
        // A jinyan of 0 shows nothing. Otherwise a tip is shown, formatted with the player's nick
        // (or empty when there is no player), with 3 or 1 as the second argument.
        if (jinyan == 0)
        {
        }
        else
        {
            if (usePlayer != null)
            {
                UIManage.Self.ShowAllSuccesTips(string.Format(ConstString.Constring.strJinYan, usePlayer.Nick), 3);
            }
            else
            {
                UIManage.Self.ShowAllSuccesTips(string.Format(ConstString.Constring.strJinYan, string.Empty), 1);
            }
        }
    }

    /// <summary>
    /// 初始化段语
    /// </summary>
    void InitDuanYu()
    {
        if (ConstString.DuanYuList != null)
        {
            //偏移值
            for (int i = 0; i < ConstString.DuanYuList.duanyu.Count; i++)
            {
                // Each phrase clones the template label, so the template itself is never placed in
                // the list.
                UILabel _duanyulabel = (UILabel)Object.Instantiate(UILabelDuanYu);
                _duanyulabel.text = ConstString.DuanYuList.duanyu[i].duanyu;
                UIEventListener item =   UIEventListener.Get((_duanyulabel.gameObject)); 
                item.onClick =   DuanYuLabel_OnClick;
                _duanyulabel.gameObject.SetActive(true);
                // Setting transform.parent keeps the world transform, so the local scale is set
                // back to 1 right after reparenting.
                _duanyulabel.transform.parent = PanelDuanYu.transform;
                _duanyulabel.transform.localScale = new Vector3(1, 1, 1);
                _duanyulabel.transform.localPosition = new Vector3(DuanYuBeginX, DuanYuBeginY - (i * DuanYuSpace));              
            }
        }
    }

    /// <summary>
    /// 段语Label点击发送语音
    /// </summary>
    /// <param name="obj"></param>
    void DuanYuLabel_OnClick(GameObject obj)
    {
        UILabel _lable = obj.GetComponent<UILabel>();
        if (_lable != null)
        {
            if (_lable.text.Length > 0)
            {
                // The nick is wrapped in an NGUI color tag that ends with "[-]". AddChat splits on
                // that "[-]" to recover the phrase text.
                string strChat = "[5aaec9]" + Desk.Players[0].Nick +":[-]" + _lable.text; 
                // type2 3 marks a preset phrase, which makes receivers look up and play its sound.
                SendChatMsg(strChat, 3, 0);
                CloseMe();
            }
        }
    }

    /// <summary>
    /// 查找段语Index
    /// </summary>
    /// <param name="msg"></param>
    /// <returns></returns>
    int GetDuanYuIndex(string msg)
    {
        // Needs an exact, case-sensitive match. Returns -1 when no phrase matches.
        for (int i = 0; i < ConstString.DuanYuList.duanyu.Count; i++)
        {
            if (ConstString.DuanYuList.duanyu[i].duanyu.Equals(msg))
            {
                return i;
            }
        }
        return -1;
    }

    public static void SendChatMsg(string str, byte type2, int range)
    {
        if (str != string.Empty)
        {
            // Rate limit of 10 time units. For example, with a last send at 100, a message at 105
            // is refused because 110 > 105, while one at 110 goes through. A refused message does
            // not reset the timer.
            if (Self.LastSendChatTime + 10 > MessageLogic.Time_Server)
            {
                UIManage.Self.GetFrm<UIFrmTips>().Show("您的发言太快，请稍后再发！",2f);
                return;
            }
            // Messages are sent only in login state 3; in any other state they are dropped without
            // a tip.
            if (MessageLogic.m_LoginState == 3)
            {
                int maskword = 0;
                if (range == 2 || range == 1)
                {
                    maskword = 3; //系统+管理屏蔽
                }
                MessageLogic.SendMsg_3_10(3, type2, (byte)range, maskword, str);//发送聊天包  
                Self.LastSendChatTime = MessageLogic.Time_Server;

            }
        }
    }

    /// <summary>
    /// Only type 3 changes anything visible, and only for type2 1 or 3.
    /// </summary>
    void AddChat(int type, int type2, int siteIndex, int frmid, string msg)
    {
        switch (type)
        {
            case 1:
                break;
            case 2:
                break;
            case 3:
                if (type2 == 1 || type2 == 3)
                {
                    // Takes the text after the first "[-]". For example, "[5aaec9]Bob:[-]hi" gives
                    // "hi". With no tag, IndexOf returns -1 and the text starts at index 2.
                    int index = msg.IndexOf("[-]");
                    string str = msg.Substring(index + 3, msg.Length - (index + 3));

                    //显示在聊天框
                    if (siteIndex < HallConfig.DESK_MAXNUM && frmid == 0)
                    {
                        chatBoxArr[siteIndex].ShowTxt(str);
                    }
                    //段语声音
                    if (type2 == 3 && siteIndex < HallConfig.DESK_MAXNUM)
                    {
                        // The phrase index is passed one-based, and PlayChatSound subtracts 1
                        // again to read the list.
                        int chatIndex = GetDuanYuIndex(str);
                        if (chatIndex >= 0)
                        {
                            PlayChatSound(chatIndex + 1, siteIndex, 3);
                        }
                    }
                }
                break;
        }
        //prompt 2本地  
        if ((frmid & 2) > 0)
        {
            string mmsg = msg;
            if (type == 1)
            {
                mmsg = ConstString.Constring.strChatTip1 + msg;
            }
            else
            {
                mmsg = ConstString.Constring.strChatTip2 + msg;
            }
        }

        string cmsg = msg;
        if (type == 3 && siteIndex == 0)
        {
            int findex = msg.IndexOf("[-]");
            string cstr = msg.Substring(findex + 3, msg.Length - (findex + 3));
           
            // For seat 0, the prefix's color tag is swapped for another color before the text is
            // rejoined.
            string innum = msg.Substring(0, findex).Replace("5aaec9", "58cf64");

            cmsg = innum +"[-]"+ cstr;
        }
        if ((frmid & 2) > 0)
        {
            if (type == 1)
            {
                cmsg = ConstString.Constring.strChatTip1 + msg;
            }
            else
            {
                cmsg = ConstString.Constring.strChatTip2 + msg;
            }
        }
    }

    //播放聊天声音
    void PlayChatSound(int chatIndex, int siteIndex, int psoundType)
    {
        // Any Usex below 2 maps to 1; all others map to 5. For example, Usex 0 with phrase sound
        // "a" plays "2_1_a".
        int sex = Desk.Players[siteIndex].Usex < 2 ? 1 : 5;
        string strChatSound = "2_" + sex.ToString() + "_" + ConstString.DuanYuList.duanyu[chatIndex-1].duanyuSound;
        SoundHelper.Self.PlaySound(strChatSound);
    }
}
