/*
 * A button that copies its channel type and subtype into the pay form and then starts an order
 * request there.
 */
using UnityEngine;

public class PayChannel : MonoBehaviour
{
	public int type;

	public int subType;

	private const int PAY_SP_IAP = 1001;
	private const int PAY_SP_ZZF = 1002;
	private const int PAY_SP_WX = 1003;

	public void btnbuy ()
	{
		UiFrmPay.Self.PaySp = type;
		UiFrmPay.Self.PaySpSub = subType;
		UiFrmPay.Self.DoPay ();
	}
}
