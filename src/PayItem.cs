/*
 * Shows one recharge option from a money entry and forwards clicks to the pay form. ShowItem(null)
 * hides the item so the pay form can reuse it, and btnbuy does nothing until an entry has been
 * shown.
 */
using UnityEngine;

public class PayItem : MonoBehaviour
{
	[SerializeField] private UILabel lbld;
	[SerializeField] private UILabel lbrmb;
	[SerializeField] private GameObject flg;
	[SerializeField] private GameObject flg2;
	[SerializeField] private UILabel lbdesc;

	private money tempval;

	public void ShowItem (money val) {
		if (val == null) {
			gameObject.SetActive (false);
			return;
		}

		tempval = val;

		gameObject.SetActive (true);
		lbld.text = val.lddes;
		flg.SetActive (false);
		flg2.SetActive (false);
		// A souccs of zero shows the first flag; otherwise a non-empty desc shows the second flag
		// with that text.
		if (val.souccs == 0) {
			flg.SetActive (true);
		} else if (!string.IsNullOrEmpty(val.desc)) {
			flg2.SetActive(true);
			lbdesc.text = val.desc;
		}
		lbrmb.text = val.rmb.ToString() + ConstString.Constring.strYuan;
	}

	public void btnbuy () {
		if (tempval == null)
			return;
		UiFrmPay.Self.buyld (tempval);
	}
} 
