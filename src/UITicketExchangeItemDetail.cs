/*
 * Detail popup for one exchange item. It shows the required and owned amounts, a limit tip for the
 * item's type and the item text, and handles the exchange button. Awake saves the tip label's
 * original text as a format string before Reset blanks the label, so Show can fill it every time.
 * btnExchg refuses when the owned amount is below the price. It opens the contact form when the
 * stored contact has no phone, or, for address-type items, no name or address. Otherwise it asks
 * TicketExchangeManager to make the exchange.
 */
using System;
using UnityEngine;

/// <summary>
/// 物品详细界面
/// </summary>
public class UITicketExchangeItemDetail : MonoBehaviour {

    private UITexture ItemTexture;
    private UILabel Txt1Label;
    private UILabel Txt2Label;
    private UILabel Txt3Label;
    private UILabel Tip3Label;

    private GameObject backCollider;
    private Texture2D ItemMainTexture;

    private TicketExchangeInfo Info;
    private const int MAX_WIDTH = 110;
    /// <summary>
    /// Template with two placeholders, read from the label in Awake. It has to be saved before
    /// Reset empties the label.
    /// </summary>
    private string Tip3 = string.Empty;

    void Awake()
    {
        ItemTexture = transform.Find("itemBg/item").GetComponent<UITexture>();
        Txt1Label = transform.Find("txt1Label").GetComponent<UILabel>();
        Txt2Label = transform.Find("txt2Label").GetComponent<UILabel>();
        Txt3Label = transform.Find("txt3Input/Label").GetComponent<UILabel>();
        Tip3Label = transform.Find("tip3Label").GetComponent<UILabel>();
        Tip3 = Tip3Label.text;
    }
    
	void Start () 
    {
	}

    public void Reset()
    {
        ItemTexture.mainTexture = null;
        Txt1Label.text = string.Empty;
        Txt2Label.text = string.Empty;
        Txt3Label.text = string.Empty;
        Tip3Label.text = string.Empty;
    }

    public void Show(TicketExchangeInfo info)
    {
        Info = info;

        Reset();
        if (backCollider == null)
        {
            backCollider = ResHelper.Self.AddBackCollider(this.transform);
        }
        // src is used without a null check, so Info.ex_item must name a known source item.
        ItemSrc src = GameConfig.SrcItemList.GetSrcItemById(Info.ex_item);

        // Both lines put the source item's name after a number, e.g. ex_val 100 gives 100 followed
        // by the name.
        Txt1Label.text = string.Format("{0}{1}", Info.ex_val, src.SrcName);
        Txt2Label.text = string.Format("{0}{1}", Info.my_val, src.SrcName);
        // Fills the template with the description of u_type and with u_left.
        Tip3Label.text = string.Format(Tip3, TicketExchangeManager.Self.GetTypeDesc(Info.u_type), Info.u_left);

        Txt3Label.text = Info.info;
        GetIcon();
        SetIcon();
    }

    public void btnExchg()
    {
        // Stops the exchange only when the owned amount is below the price; equal amounts pass.
        if (Info.my_val < Info.ex_val)
        {
            string itemName = TicketExchangeManager.Self.GetItemTypeName(Info.type);
            UIManage.Self.GetFrm<UIFrmTipsModal>().Show(string.Format("您的{0}数量不足，无法兑换！", itemName));
            return;
        }
        // Set to 1 when the stored contact is missing or incomplete for this item's type.
        int showContact = 0;
        TicketExchangeContact c = TicketExchangeManager.Self.Contact;
        if (c == null)
        {
            showContact = 1;
        }
        else if (string.IsNullOrEmpty(c.tel))
        {
            showContact = 1;
        }
        else if (Info.type == UITicketExchangeContactAddress.TYPE)
        {
            if (string.IsNullOrEmpty(c.address) || string.IsNullOrEmpty(c.name))
            {
                showContact = 1;
            }
        }

        if (showContact == 1)
        {
            UIManage.Self.GetFrm<UIFrmTicketExchange>().ShowContact(Info.type, Info.autoid);
        }
        else
        {
            TicketExchangeManager.Self.exchange(Info.type, Info.autoid);
        }
    }

    public void btnClose()
    {
        GameObject.Destroy(this.gameObject);
    }
    /// <summary>
    /// 重新下载图片
    /// </summary>
    /// <returns></returns>
    public Texture2D GetIcon()
    {
        if (ItemMainTexture == null)
        {
            string url = Info.pic;
            string localPath = GameConfig.ExchangeImgPath + GameMath.getMd5Hash(Info.pic);

            Texture2D tex = GameWWW.GetTexture(localPath, url, null, GetimgCallback);
            if (tex != null)
            {
                ItemMainTexture = tex;
            }

        }
        return ItemMainTexture;
    }

    private void GetimgCallback(int ret, Texture2D Tex, System.Object arg)
    {
        if (ret == 0)
        {
            ItemMainTexture = Tex;
            SetIcon();
        }
    }

    private void SetIcon()
    {
        ItemTexture.mainTexture = ItemMainTexture;
        if (ItemMainTexture == null)
        {
            return;
        }
        // Same aspect scaling as the list tile, but at width 110; e.g. a 220x110 texture gives
        // height 55.
        ItemTexture.height = (int)((float)MAX_WIDTH * ItemMainTexture.height / ItemMainTexture.width);
        ItemTexture.width = UITicketExchangeItemDetail.MAX_WIDTH;
    }
}
