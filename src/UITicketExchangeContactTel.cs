/*
 * Phone-only contact form. Show clears the single input, adds a back collider once and pre-fills
 * the stored phone. btnSubmit sends the phone with contact type TYPE.
 */
using System;
using UnityEngine;

/// <summary>
/// 兑换联系方式
/// </summary>
public class UITicketExchangeContactTel : MonoBehaviour {

    /// <summary>
    /// 联系方式类型
    /// 电话
    /// </summary>
    public const int TYPE = 2;
    /// <summary>
    /// 兑换id
    /// </summary>
    public int Id;

    private UIInput TxtTel;

    private GameObject backCollider;

    void Awake()
    {
        TxtTel = transform.Find("txtTel").GetComponent<UIInput>();
    }

	void Start () 
    {
	}

    /// <summary>
    /// 初始状态
    /// </summary>
    public void Reset()
    {
        TxtTel.label.text = string.Empty;
        TxtTel.value = string.Empty;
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
    }

    public void btnSubmit()
    {
        // Input that is only whitespace counts as empty.
        if (TxtTel.value.Trim() == string.Empty)
        {
            UIManage.Self.GetFrm<UIFrmTips>().Show("手机号不能为空！", 1f);
            return;
        }

        // Name and address are sent as empty strings because this form asks only for the phone.
        TicketExchangeManager.Self.contact(TYPE, TxtTel.value.Trim(), string.Empty, string.Empty);
    }

    public void btnClose()
    {
        GameObject.Destroy(this.gameObject);
    }
}
