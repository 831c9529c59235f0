/*
 * Ticket exchange window. Show and the two tab buttons ask TicketExchangeManager for the list of
 * the current category, and the manager's result arrives through ShowCallback, which lays out the
 * rows. An exchange that needs contact details first opens a contact panel; SetContactSuccess then
 * destroys that panel and retries the exchange with the type and id remembered by ShowContact.
 * ExchangeCallback reports the outcome, updates the ticket count and refreshes the rows.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 兑换：打开时向 TicketExchangeManager 取兑换列表；详细和联系方式面板每次新建，关闭时自行销毁
/// </summary>
public class UIFrmTicketExchange : UIFrmBase
{
    [SerializeField]
    private Transform list;
    /// <summary>
    /// 我的兑换券数量
    /// </summary>
    [SerializeField]
    private UILabel lbItemVal;

    private List<UITicketExchangeItem> itemArr = new List<UITicketExchangeItem>();
    private const float ItemWidth = 130f;
    /// <summary>
    /// 当前分类：2 话费（填电话），3 实物（填地址）
    /// </summary>
    private int currType = UITicketExchangeContactTel.TYPE;
    /// <summary>
    /// Holds the detail panel most recently made by ShowDetail; a successful exchange destroys it.
    /// </summary>
    private GameObject detail;
    /// <summary>
    /// Holds the contact panel most recently made by ShowContact.
    /// </summary>
    private GameObject contact;

    public override void Show()
    {
        base.Show();
        // The category is kept between openings, so reopening asks for the same list again.
        TicketExchangeManager.Self.init(currType);
    }

    public void sm_tel_click()
    {
        currType = UITicketExchangeContactTel.TYPE;
        TicketExchangeManager.Self.init(currType);
    }

    public void sm_address_click()
    {
        currType = UITicketExchangeContactAddress.TYPE;
        TicketExchangeManager.Self.init(currType);
    }

    /// <summary>
    /// The list is ready: one UITicketExchangeItem per entry.
    /// </summary>
    public void ShowCallback()
    {
        List<TicketExchangeInfo> infos = TicketExchangeManager.Self.InfoList;
        lbItemVal.text = TicketExchangeManager.Self.ItemVal.ToString();
        for (int i = 0; i < infos.Count; i++)
        {
            if (i >= itemArr.Count)
            {
                // Rows are created only when this list is longer than any earlier one and are
                // reused after that.
                GameObject go = Instantiate(Resources.Load("UIPrefabs/UITicketExchangeItem")) as GameObject;
                go.transform.parent = list;
                go.transform.localScale = Vector3.one;
                // Rows run to the right 130 units apart, so row index 2 sits at x = 260.
                go.transform.localPosition = new Vector3(i * ItemWidth, 0f, 0f);
                itemArr.Add(go.GetComponent<UITicketExchangeItem>());
            }
            itemArr[i].gameObject.SetActive(true);
            itemArr[i].Show(infos[i]);
        }
        // Rows left over from a longer list are hidden, not destroyed.
        for (int i = infos.Count; i < itemArr.Count; i++)
        {
            itemArr[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// data is null when the exchange failed.
    /// </summary>
    public void ExchangeCallback(int status, string msg, object arg, TicketExchangeData data)
    {
        if (data == null)
        {
            // On failure the server's message is shown, or a default failure text when the message
            // is empty; the detail panel stays open.
            UIManage.Self.GetFrm<UIFrmTipsModal>().Show(string.IsNullOrEmpty(msg) ? "兑换失败" : msg);
            return;
        }
        lbItemVal.text = data.my_val.ToString();
        foreach (UITicketExchangeItem item in itemArr)
        {
            // Every row is refreshed, hidden ones included.
            item.Refresh();
        }
        if (detail != null)
        {
            Destroy(detail);
        }
        // The server's message is shown, or a default success text when it is empty.
        UIManage.Self.GetFrm<UIFrmTipsModal>().Show(string.IsNullOrEmpty(data.msg) ? "兑换成功" : data.msg);
    }

    /// <summary>
    /// These are set by ShowContact so that SetContactSuccess can repeat the same exchange after
    /// the contact has been saved.
    /// </summary>
    private int contactType;
    private int contactId;

    /// <summary>
    /// The contact was saved, so the exchange that asked for it goes ahead.
    /// </summary>
    public void SetContactSuccess()
    {
        // The exchange is retried only while the contact panel made by ShowContact is still
        // present.
        if (contact != null)
        {
            Destroy(contact);
            TicketExchangeManager.Self.exchange(contactType, contactId);
        }
    }

    public void ShowDetail(TicketExchangeInfo info)
    {
        detail = NewPanel("UITicketExchangeItemDetail");
        detail.GetComponent<UITicketExchangeItemDetail>().Show(info);
    }

    /// <summary>
    /// type 2 asks for a phone number, 3 for a phone, name and address.
    /// </summary>
    public void ShowContact(int type, int autoid)
    {
        contactType = type;
        contactId = autoid;
        // Only the phone type gets the phone panel; any other type gets the address panel.
        if (type == UITicketExchangeContactTel.TYPE)
        {
            contact = NewPanel("UITicketExchangeContactTel");
            contact.GetComponent<UITicketExchangeContactTel>().Show(autoid);
        }
        else
        {
            contact = NewPanel("UITicketExchangeContactAddress");
            contact.GetComponent<UITicketExchangeContactAddress>().Show(autoid);
        }
    }

    private GameObject NewPanel(string name)
    {
        GameObject go = Instantiate(Resources.Load("UIPrefabs/" + name)) as GameObject;
        // New panels are parented to this window and centred at its origin, so they appear over
        // the list.
        go.transform.parent = tranSelf;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        return go;
    }

    public void sm_close_click()
    {
        Hide();
    }
}
