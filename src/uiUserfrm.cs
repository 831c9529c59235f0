/*
 * Runs the profile panel for a seat: ID, nickname, coins, head image, VIP number, win rate, games
 * played, signature, level sprite and stars, charm, car, and counts of received gifts. ShowPlayer
 * fills everything from the cached Player, renders the gift counts at once, and then sends message
 * 3_7. Replies to 3_7 refresh the charm and coins, and the gift counts when the reply is for the
 * shown player. Action buttons send item 4, 5 or 6 through SendGift, which either sends the item
 * from seat 0's bag or opens the shop purchase frame, and then closes the panel. Hide clears
 * currPlayer, so the handlers do nothing while the panel is closed.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
/// <summary>
/// UI玩家用户信息显示
/// </summary>
public class uiUserfrm : MonoBehaviour {

    [SerializeField]
    private UITexture headImg;
    [SerializeField]
    private UISprite vipLevel;
    [SerializeField]
    private UILabel txtID;
    [SerializeField]
    private UILabel txtNick;
    [SerializeField]
    private UILabel txtCoin;
    [SerializeField]
    private UILabel txtCharm;
    [SerializeField]
    private UISprite spCharm;
    [SerializeField]
    private UISprite imglv;
    [SerializeField]
    private UISprite[] starlv;
    [SerializeField]
    private UILabel txtQianmin;
    [SerializeField]
    private UILabel txtShenlv;
    [SerializeField]
    private UILabel txtPanshu;
    [SerializeField]
    private Transform carTrans;
    [SerializeField]
    private Transform transShoudao;

    /// <summary>
    /// Null while the panel is hidden; the 3_7 handler and cb_loadHead check it before touching the
    /// labels.
    /// </summary>
    private Player currPlayer;
    private byte currUseritem;
    [SerializeField]
    private GameObject noCar;

    private GameObject objSelf;
    /// <summary>
    /// 操作按钮
    /// </summary>
    [SerializeField]
    private GameObject[] btns;

    /// <summary>
    /// Six gift slots found under transShoudao as g0 to g5. A slot's texture enabled flag marks
    /// that its icon has already been loaded.
    /// </summary>
    private UITexture[] imgRecGift = new UITexture[6];
    private UILabel[] txtRecGift = new UILabel[6];

    private Dictionary<int, GameObject> carArr = new Dictionary<int, GameObject>();

    private List<ShopItem> giftShopItem = new List<ShopItem>();

    void Awake() {
        this.objSelf = this.gameObject;

        //初始化
        Transform tmpTrans;
        // Each child g0 to g5 must exist under transShoudao, or Find returns null and the next
        // line throws.
        for (int i = 0; i < 6; i++){
            tmpTrans = transShoudao.Find("g" + i.ToString());
            imgRecGift[i] = tmpTrans.GetComponent<UITexture>();
            txtRecGift[i] = tmpTrans.GetComponentInChildren<UILabel>();
            imgRecGift[i].enabled = false;
        }

        //事件
        OperWWW.Self.event_mychatoper += new MyChatOper(Self_event_mychatoper);
        MessageLogic.event_DecodeMsg_3_7 += new Event_DecodeMsg_3_7(MessageLogic_event_DecodeMsg_3_7);
        // Called last, after the events are hooked, so the panel starts hidden with no current
        // player.
        Hide();
    }

    void OnDestroy() {
        OperWWW.Self.event_mychatoper -= new MyChatOper(Self_event_mychatoper);
        MessageLogic.event_DecodeMsg_3_7 -= new Event_DecodeMsg_3_7(MessageLogic_event_DecodeMsg_3_7);
    }

    void MessageLogic_event_DecodeMsg_3_7(int ret, Player player){
        if (currPlayer == null) { return; }
        // Charm and coins are refreshed on every 3_7 reply while the panel is open, even a reply
        // for another player; the gift list below only for the shown one.
        this.txtCharm.text = this.currPlayer.m_Coin3.ToString();
        this.spCharm.spriteName = "num" + this.currPlayer.MeiliLevel.ToString();
        this.txtCoin.text = currPlayer.m_Coin0.ToString();
        if (player.m_Uid != currPlayer.m_Uid) { return; }
        List<giftrec> data1 = new List<giftrec>();
        int num = 0;
        int gfount = 0;
        // Builds one entry per configured item with SrcType 2. The count is 0 when the bag has no
        // received record for that id.
        for (int i = 0; i < GameConfig.SrcItemList.ItemList.Count; i++) {
            if(GameConfig.SrcItemList.ItemList[i].SrcType == 2){
                giftrec gr = new giftrec();
                num = 0;
                if (currPlayer.Bag.GetRevItemCountByID(GameConfig.SrcItemList.ItemList[i].Srcid) != null) {
                    num = currPlayer.Bag.GetRevItemCountByID(GameConfig.SrcItemList.ItemList[i].Srcid).Count;
                }
                gfount++;
                gr.id = GameConfig.SrcItemList.ItemList[i].Srcid.ToString();
                gr.num = num.ToString();
                data1.Add(gr);
            }
        }
        this.txtQianmin.text = string.Format("{0}", currPlayer.Autograph);
        Self_event_mygetgiftoper(2, 0, string.Empty, data1);
    }
    
    void Self_event_mychatoper(string jsontext, int oper, string fuid, string sms)
    {
        // Only operation 2 is handled, and the reply's arr0 must name that same operation.
        if(oper == 2)
        {
            BaseJsonObj jData = null;
            try
            {
                jData = JsonMapper.ToObject<BaseJsonObj>(jsontext);
                if (oper == int.Parse(jData.arr0))
                {
                    // A result of "0" closes the panel whether or not the player is already in
                    // myfriendlist; any other result only shows the returned message.
                    if (jData.result == "0")
                    {
                        UIManage.Self.ShowAllSuccesTips(jData.msg, 3);
                        //添加好友
                        foreach (MyFriendStore item in MyFriendStore.myfriendlist)
                        {
                            if (item.uid == currPlayer.m_Uid.ToString())
                            {
                                Hide();
                                return;
                            }
                        }
                        MyFriendStore tmpfriend = new MyFriendStore(0);
                        tmpfriend.nick = currPlayer.Nick;
                        tmpfriend.uid = currPlayer.m_Uid.ToString();
                        tmpfriend.isFriend = 1;
                        Hide();
                    }
                    else
                    {
                        UIManage.Self.ShowAllSuccesTips(jData.msg, 3);
                    }
                }
            }
            catch(System.Exception e)
            {
                Debug.LogError("uiUserfrm.Self_event_mychatoper: StackTrace=" + e.StackTrace + ", Message=" + e.Message);
            }
        }
        
    }

    void Self_event_mygetgiftoper(int eventid, int ret, string desc, List<giftrec> val)
    {
        SrcItemConfig list = GameConfig.SrcItemList;
        for (int i = 0; i < val.Count; i++)
        {
            // At most the first two entries are shown, in slots 0 and 1. A slot's icon is loaded
            // once and kept for the panel's lifetime, while its count label is rewritten on each
            // call.
            if (i > 1) { break; }
            if (!this.imgRecGift[i].enabled)
            {
                this.imgRecGift[i].gameObject.SetActive(true);
                ItemSrc tmpItem = list.GetSrcItemById(int.Parse(val[i].id));
                imgRecGift[i].mainTexture = tmpItem.GetItemIco();
                imgRecGift[i].enabled = true;
            }
            txtRecGift[i].text = val[i].num;
        }
    }

    /// <summary>
    /// 隐藏面板
    /// </summary>
    public void Hide() {
        objSelf.SetActive(false);
        currPlayer = null;
        currUseritem = 0;
    }

    public void ShowPlayer(int playerindex)
    {
        foreach (GameObject item in btns)
        {
            item.SetActive(true);
        }
        // Seat 0, whose bag SendGift spends from, gets no action buttons.
        if (playerindex == 0)
        {
            foreach (GameObject item in btns)
            {
                item.SetActive(false);
            }
        }
        
        currUseritem = (byte)playerindex;
        float tmprate = 0;
        
        currPlayer = Desk.Players[playerindex];
        objSelf.SetActive(true);
        
        this.txtID.text = string.Format("ID：{0}", currPlayer.Uid);
        this.txtNick.text = string.Format("{0}", currPlayer.Nick);
        this.txtCoin.text = currPlayer.m_Coin0.ToString();

        headImg.mainTexture = ResHelper.Self.GetHeadImg(currPlayer.HeadImgName);
        if (currPlayer.Newhead != string.Empty){
            GameWWW.GetHeadImg(currPlayer.Newhead, currPlayer.m_Uid, cb_loadHead);
        }
        //显示Vip等级
        if (currPlayer.VipInfo != null && currPlayer.VipInfo.VipLevel > 0)
        {
            vipLevel.gameObject.SetActive(true);
            vipLevel.spriteName = "num" + currPlayer.VipInfo.VipLevel.ToString();
        }
        else
        {
            vipLevel.gameObject.SetActive(false);
        }
        //计算胜率
        if (currPlayer.GameWinNum + currPlayer.GameLoseNum > 0)
        {
            tmprate = (float)currPlayer.GameWinNum / (currPlayer.GameLoseNum + currPlayer.GameWinNum);
        }
        this.txtShenlv.text = tmprate.ToString("P1");
        this.txtPanshu.text = (currPlayer.GameLoseNum + currPlayer.GameWinNum).ToString();
        this.txtQianmin.text = string.Format("{0}", currPlayer.Autograph);

        int tmplev = GameSDK.GetVipLevelByCoin6(currPlayer.m_Coin6);
        this.imglv.spriteName = "lv" + (tmplev + 1).ToString();
        // Gives 1 to 5 lit stars: level 7 gives 7 % 5 + 1 = 3, so starlv[0..2] are on and
        // starlv[3..4] are off. starlv needs at least five entries.
        tmplev = (GameSDK.GetVIPLevel(currPlayer.m_Coin6) % 5) + 1;
        for (int i = 0; i < tmplev; i++)
        {
            starlv[i].enabled = true;
        }
        for (int i = tmplev; i < 5; i++)
        {
            starlv[i].enabled = false;
        }

        this.txtCharm.text = currPlayer.m_Coin3.ToString();
        this.spCharm.spriteName = "num" + currPlayer.MeiliLevel.ToString();

        // Same car caching as the seat card but parented under carTrans; noCar is shown instead
        // when MotoringID is not positive.
        if (currPlayer.MotoringID > 0)
        {
            if (!carArr.ContainsKey(currPlayer.MotoringID))
            {
                GameObject car = ResHelper.Self.GetCarObj(currPlayer.MotoringID);
                carArr.Add(currPlayer.MotoringID, car);
                ResHelper.Self.AddCarToUI(currPlayer.MotoringID, car, carTrans, 40, 40, 43, 43);
            }
            foreach (GameObject item in carArr.Values)
            {
                if (item != null && item.activeSelf)
                {
                    item.SetActive(false);
                }
            }
            noCar.SetActive(false);
            if (carArr[currPlayer.MotoringID] != null)
            {
                carArr[currPlayer.MotoringID].SetActive(true);
            }
        }
        else
        {
            foreach (GameObject item in carArr.Values)
            {
                if (item != null && item.activeSelf)
                {
                    item.SetActive(false);
                }
            }
            noCar.SetActive(true);
        }
        // Shows the locally known gift counts at once, then asks the server with 3_7. The reply
        // comes back through the same handler.
        MessageLogic_event_DecodeMsg_3_7(1, currPlayer);
        MessageLogic.SendMsg_3_7(1, currPlayer.m_Uid, currPlayer.Siteid);
    }

    private void cb_loadHead(int ret, Texture2D Tex, object uid){
        if (ret == 0 && currPlayer != null && (int)uid == currPlayer.m_Uid) {
            headImg.mainTexture = Tex;
        }
    }

    // 禁言
    public void sm_nospeak_click() {
        this.SendGift(4);
        Hide();
    }
    // 鲜花
    public void sm_flower_click() {
        this.SendGift(5);
        Hide();
    }
    // 蛋
    public void sm_egg_click() {
        this.SendGift(6);
        Hide();
    }
    // 关闭窗口
    public void sm_close_click() {
        Hide();
    }

    private void SendGift(int itemid)
    {

        // Items are spent from seat 0's bag. With one or more in stock, message 2_74 goes to the
        // target's uid and site. With none in stock, or no bag entry at all, the shop item with
        // that id and coin type 1 is offered for purchase.
        if (!currPlayer.Enable)
        {
            UIManage.Self.ShowAllSuccesTips(ConstString.Constring.strNoPlayer, 3);
            return;
        }
        ItemSrc tmp = Desk.Players[0].Bag.FindItem(itemid);
        if (tmp != null)
        {
            if (tmp.Count > 0)
            {
                MessageLogic.SendMsg_2_74(itemid, 1, 0, currPlayer.m_Uid, currPlayer.Siteid, string.Empty);
            }
            else
            {
                ShopItem item = ShopConfig.GetShopItemByCointype(GameConfig.ShopList, 1, itemid);
                UIManage.Self.GetFrm<UIFrmShopBuyItem>().ShowBuyItem(item);
            }
        }
        else
        {
            ShopItem item = ShopConfig.GetShopItemByCointype(GameConfig.ShopList, 1, itemid);
            UIManage.Self.GetFrm<UIFrmShopBuyItem>().ShowBuyItem(item);
        }
    }
}
