/*
 * Collects phone, name and address for an exchange that needs a postal contact. Awake finds the
 * three inputs by child name. Show clears them, adds a back collider once and pre-fills any fields
 * already stored in TicketExchangeManager.Contact. btnSubmit checks the inputs and sends the
 * trimmed values with contact type TYPE.
 */
using System;
using UnityEngine;

/// <summary>
/// 兑换联系地址
/// </summary>
public class UITicketExchangeContactAddress : MonoBehaviour {

    /// <summary>
    /// 联系方式类型
    /// 地址
    /// </summary>
    public const int TYPE = 3;
    /// <summary>
    /// 兑换id
    /// </summary>
    public int Id;

    private UIInput TxtTel;
    private UIInput TxtName;
    private UIInput TxtAddress;

    /// <summary>
    /// Created on the first Show and then kept, so repeated Show calls do not stack colliders.
    /// </summary>
    private GameObject backCollider;

    void Awake()
    {
        TxtTel = transform.Find("txtTel").GetComponent<UIInput>();
        TxtName = transform.Find("txtName").GetComponent<UIInput>();
        TxtAddress = transform.Find("txtAddress").GetComponent<UIInput>();
    }

	void Start () 
    {
	}

    /// <summary>
    /// 初始状态
    /// </summary>
    public void Reset()
    {
        // Both the shown label text and the input value are cleared.
        TxtTel.label.text = string.Empty;
        TxtTel.value = string.Empty;
        TxtName.label.text = string.Empty;
        TxtName.value = string.Empty;
        TxtAddress.label.text = string.Empty;
        TxtAddress.value = string.Empty;
    }

    public void Show(int id)
    {
        Id = id;

        Reset();
        if (backCollider == null)
        {
            backCollider = ResHelper.Self.AddBackCollider(this.transform);
        }
        TicketExchangeContact c = TicketExchangeManager.Self.Contact;
        if (c != null && !string.IsNullOrEmpty(c.tel))
        {
            TxtTel.value = c.tel;
        }
        if (c != null && !string.IsNullOrEmpty(c.name))
        {
            TxtName.value = c.name;
        }
        if (c != null && !string.IsNullOrEmpty(c.address))
        {
            TxtAddress.value = c.address;
        }
    }

    public void btnSubmit()
    {
        // Checks run in the order phone, name, address. The first field that is empty after
        // trimming shows a one-second tip and stops the submission.
        if (TxtTel.value.Trim() == string.Empty)
        {
            UIManage.Self.GetFrm<UIFrmTips>().Show("手机号不能为空！", 1f);
            return;
        }
        if (TxtName.value.Trim() == string.Empty)
        {
            UIManage.Self.GetFrm<UIFrmTips>().Show("姓名不能为空！", 1f);
            return;
        }
        if (TxtAddress.value.Trim() == string.Empty)
        {
            UIManage.Self.GetFrm<UIFrmTips>().Show("地址不能为空！", 1f);
            return;
        }

        // Values are trimmed again when sent, so leading and trailing whitespace does not reach
        // the manager.
        TicketExchangeManager.Self.contact(TYPE, TxtTel.value.Trim(), TxtName.value.Trim(), TxtAddress.value.Trim());
    }

    public void btnClose()
    {
        GameObject.Destroy(this.gameObject);
    }
}
