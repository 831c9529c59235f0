/*
 * A recharge form with two tabs: purchasable amounts loaded from a downloaded XML list, and VIP
 * levels from config. Show refreshes VIP progress and balances, then OnCheck opens the tab of the
 * first checked toggle. buyld stores the chosen amount and opens the channel form. PayChannel then
 * sets PaySp and PaySpSub and calls DoPay, which requests an order and hands it to a native
 * Android pay class. Item objects are pooled under Scor and hidden rather than destroyed.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using LitJson;

using UnityEngine;

public class UiFrmPay : UIFrmBase
{
	private static UiFrmPay self = null;

	[SerializeField] private UILabel lbNextVipDesc;
	[SerializeField] private Transform Scor;

	[SerializeField] private UISlider sliVipProgress;
	[SerializeField] private UILabel lbLaiDou;
	[SerializeField] private UILabel lbMoney;
	[SerializeField] private UILabel lbvip;
	[SerializeField] private UIToggle[] ToggleTypes;

	private money PayRmb;

	public int PaySp;
	public int PaySpSub;

	/// <summary>
	/// Static, so the template read once from the label survives; the label is later overwritten
	/// with formatted text, and rereading it would lose the placeholders.
	/// </summary>
	private static string nextVipDesc;
	private int lastUid = 0;

	/// <summary>
	/// Current tab: 0 for none, 1 for amounts, 2 for VIP. ShowByType does nothing when asked for
	/// the tab already shown.
	/// </summary>
	private int CurrType;

	public float ScorPosX;
	public float ScorPosY;
	public float ScorClipOffsetX;
	public float ScorClipOffsetY;

	public float VipItemBeginX;
	public float VipItemBeginY;
	public float VipItemWidth;
	public float VipItemScale;

	public float PayItemBeginX;
	public float PayItemBeginY;
	public float PayItemWidth;
	public float PayItemHeight;
	public float PayItemScale;

	public static UiFrmPay Self {
		get {
			return self;
		}
	}

	public money payrmb {
		get {
			return PayRmb;
		}
	}
		
	protected override void Init ()
	{
		base.Init ();
		if (nextVipDesc == null) {
			nextVipDesc = lbNextVipDesc.text;
		}
	}

	public override void Show () {
		self = this;
		base.Show ();
		if (nextVipDesc == null) {
			nextVipDesc = lbNextVipDesc.text;
		}
		ShowVipInfo (Desk.Players [0].VipInfo);

		lbLaiDou.text = Desk.Players [0].m_Coin1.ToString ();

		// Balance abbreviation, e.g. 123456789 shows as 1.2 with coinScale[8] and 56789 as 5.7
		// with coinScale[4]; values below 10000 are shown whole.
		long money = Desk.Players [0].m_Coin0;
		if (money >= 100000000) {
			lbMoney.text = Math.Round (money / (100000000f), 1).ToString() + ConstString.coinScale[8];
		} else if (money >= 10000) {
			lbMoney.text = Math.Round (money / (10000f), 1).ToString() + ConstString.coinScale[4];
		} else {
			lbMoney.text = money.ToString();
		}
		OnCheck ();
	}

	private void ShowVipInfo(Vip vip)
	{
		Player p = Desk.Players [0];
		VipConfig conf = GameConfig.VipConfig;
		Vip curr = conf.GetVip (p.VipLevel);
		Vip next;

		// Without a config entry for the level, the first VIP entry serves as both current and
		// next, so the slider and text use its MinVal.
		if (curr == null) {
			curr = conf.VipInfo [0];
			next = curr;

			lbvip.text = "0";
		} else {
			lbvip.text = curr.VipLevel.ToString();
			next = conf.VipGetNextVip (curr);
		}

		if (curr == next) {
			// The slider compares VipLevel with MinVal or MaxVal, e.g. VipLevel 500 against MaxVal
			// 1000 gives 0.5.
			sliVipProgress.value = (float)p.VipLevel / (float)curr.MinVal;
		} else {
			sliVipProgress.value = (float)p.VipLevel / (float)curr.MaxVal;
		}

		if (next != null) {
			if (curr == next) {
				// The first format argument is the remaining gap divided by 100 with integer
				// division, e.g. MaxVal 1000 and VipLevel 250 give 7.
				lbNextVipDesc.text = string.Format (nextVipDesc, (curr.MinVal - p.VipLevel) / 100, curr.VipName);
			} else {
				lbNextVipDesc.text = string.Format (nextVipDesc, (curr.MaxVal - p.VipLevel) / 100, next.VipName);
			}
			lbNextVipDesc.enabled = true;

			sliVipProgress.gameObject.SetActive (true);
		} else {
			// With no next level, the max-level text replaces the template.
			lbNextVipDesc.text = ConstString.Constring.strMaxLevel;
			lbNextVipDesc.enabled = true;
		}
	}

	public void close () {
		Hide ();
	}

	public void buyld (money val) {
		PayRmb = val;
		Pay ();
	}

	/// <summary>
	/// Needs PayRmb from buyld and PaySp/PaySpSub from PayChannel; all three are posted as strings.
	/// </summary>
	public void DoPay () {
		var postData = new Dictionary<string, string> {
			{ "paySp", PaySp + string.Empty },
			{ "paySpSub", PaySpSub + string.Empty },
			{ "money", PayRmb.rmb + string.Empty },
		};
		ApiWWW.request ("Pay", "getOrder", postData, null, new ApiWWWCallback (DoPayCallback));
	}

	private void DoPayCallback(int status, string msg, object arg, string text) {
		PayGetOrderRet info = new PayGetOrderRet ();
		try {
			// A failed or empty reply ends here with no native call.
			if (status != 0 || text == string.Empty) {
				return;
			}

			info = JsonMapper.ToObject<PayGetOrderRet>(text);
			using (AndroidJavaClass jc = new AndroidJavaClass(HallConfig.packageName))
			{
				// A zero raw class pointer for the package-named class means there is nothing to
				// call.
				if(jc.GetRawClass().ToInt32() == 0) {
					return;
				}
				try {
					// Native pay receives the amount, channel and subchannel, plus one string
					// joining the order id, formatted title, formatted description and sp_conf
					// with ||| separators.
					jc.CallStatic("pay", PayRmb.rmb, PaySp, PaySpSub, string.Format("{0}|||{1}|||{2}|||{3}", info.data.order, string.Format(ConstString.Constring.strPayTitle, PayRmb.rmb), string.Format(ConstString.Constring.strPayDesc, PayRmb.rmb), info.data.sp_conf));
				} catch(Exception e) {
					Debug.LogError ("jc.CallStatic(\"pay\": StackTrace=" + e.StackTrace + ", Message=" + e.Message);
				}
			}
		} catch (Exception e) {

			Debug.LogError ("UiFrmPay.DoPayCallback: StackTrace=" + e.StackTrace + ", Message=" + e.Message);
		}
	}

	public static void Pay () {
		UIManage.Self.GetFrm<UIFrmPayChannel>().Show();
	}

	/// <summary>
	/// Copies the chosen entry's giftbag onto the recharge label data when a label entry was
	/// parsed.
	/// </summary>
	public void payResult () {
		UIManage.Self.GetFrm<UIFrmTips> ().Show (ConstString.Constring.strWait);
		if (ChongZhiTemp.chongzhitemp != null) {
			ChongZhiTemp.chongzhitemp.Gift = PayRmb.giftbag;
		}
	}

	void LoadXML()
	{
		// Shows a wait tip and downloads the recharge list on UIManage's coroutine runner;
		// downPayXmlResult hides the tip.
		string [] downUrl = OperWWW.GetChongzhi_Url ();
		UIManage.Self.GetFrm<UIFrmTips> ().Show (ConstString.Constring.strWait);
		UIManage.Self.StartCoroutine (GameWWW.WWW (downUrl, null, 10, 10, 0, downPayXmlResult, null));
	}

	void downPayXmlResult (int result, float btime, float etime, float delaytime, WWW www, object arg)
	{
		UIManage.Self.GetFrm<UIFrmTips> ().Hide ();
		// Only a successful, non-empty download clears myPaylist and reparses; a failure leaves
		// the list and the items untouched.
		if ((result == 0) && (www.error == null) && (www.text != string.Empty)) {
			money.myPaylist.Clear ();
			OperWWW.PushXML (www.text);
			XmlDocument xml = new XmlDocument ();
			xml.LoadXml (www.text);

			Dictionary<string,int> succ = new Dictionary<string, int> ();

			// Children of root/list are money entries, a label entry for the recharge tip, and an
			// imp_p block mapping amounts to counts.
			XmlNode nodelist = xml.SelectSingleNode ("//root//list");
			XmlNodeList childl = nodelist.ChildNodes;
			for (int i = 0; i < childl.Count; i++) {
				if (childl [i].Name == "money") {
					money mm = new money ();
					mm.rmb = int.Parse (childl [i].Attributes ["rmb"].Value);
					mm.lddes = childl [i].Attributes ["ld"].Value + ConstString.CoinName[1];
					// pic is stored as one less than the XML value and selects the PayItem prefab,
					// e.g. pic 3 loads PayItem2.
					mm.pic = int.Parse (childl [i].Attributes ["pic"].Value) - 1;
					mm.vip = childl [i].Attributes ["vip"].Value;
					mm.giftbag = childl [i].Attributes ["giftbag"].Value;
					mm.desc = childl [i].Attributes ["st"].Value;
				} else if (childl [i].Name == "label") {
					ChongZhiTemp.chongzhitemp = new ChongZhiTemp ();
					ChongZhiTemp.chongzhitemp.Gift = "";
					ChongZhiTemp.chongzhitemp.Tip = childl [i].Attributes ["val"].Value;
					ChongZhiTemp.chongzhitemp.Tip2 = childl [i].Attributes ["val2"].Value;
					ChongZhiTemp.chongzhitemp.Toval = long.Parse (childl [i].Attributes ["bl"].Value);
				} else if (childl [i].Name == "imp_p") {
					XmlNodeList cnl = childl [i].ChildNodes;
					if (cnl != null && cnl.Count > 0) {
						for (int j = 0; j < cnl.Count; j++) {
							if (cnl [j].Name == "val") {
								// With a duplicate money key, the last num wins.
								succ[cnl [j].Attributes ["money"].Value] = int.Parse(cnl[j].Attributes["num"].Value);
							}
						}
					}
				}
			}

			// Each entry's souccs becomes the imp_p count keyed by its rmb text, or 0 when absent,
			// which PayItem shows as the first flag.
			foreach (money e in money.myPaylist) {
				string key = e.rmb.ToString ();
				e.souccs = succ.ContainsKey (key) ? succ [key] : 0;
			}

			showpayitems ();
		}
	}

	private List<PayItem> payitems = new List<PayItem>();
	private List<VipItem> vipitems = new List<VipItem>();

	private void showpayitems () {
		foreach (var item in payitems) {
			item.ShowItem (null);
		}
		int iLoop = money.myPaylist.Count;
		bool find = false;
		for (int i = 0; i < iLoop; i++) {
			PayItem pi = null;
			find = false;
			foreach (var item in payitems) {
				// Reuse needs an inactive pooled item built from the same prefab, matched by the
				// "(Clone)" name Instantiate gives.
				if (item.gameObject.name == "PayItem" + money.myPaylist[i].pic + "(Clone)" && !(item.gameObject.activeSelf)) {
					pi = item;
					find = true;
					break;
				}
			} 
			if (find == false) {
				var go = Instantiate (Resources.Load ("UIPrefabs/PayItems/PayItem" + money.myPaylist [i].pic)) as GameObject;
				go.transform.parent = Scor;
				go.transform.localScale = new Vector3 (PayItemScale, PayItemScale, PayItemScale);
				pi = go.GetComponent<PayItem>();
				payitems.Add(pi.GetComponent<PayItem>());
			}

			// Items fill a grid four per row, e.g. index 5 goes to row 1, column 1.
			int h = i / 4;
			int l = i % 4;
			pi.transform.localPosition = new Vector3 (PayItemBeginX + l * PayItemWidth, PayItemBeginY - h * PayItemHeight, 0);
			pi.ShowItem (money.myPaylist[i]);
		}
	}

	public void OnCheck () {
		for(int i = 0; i < ToggleTypes.Length; ++i)
		{
			// Toggle index i selects tab i+1, and the first checked toggle wins.
			if(ToggleTypes[i].value)
			{
				ShowByType(i + 1);
				break;
			}
		}
	}

	void PayItemHide()
	{
		foreach (var item in payitems) {
			item.ShowItem (null);
		}
	}

	void VipItemHide()
	{
		foreach (var item in vipitems) {
			item.gameObject.SetActive (false);
		}
	}

	private void VipItemShow()
	{
		// VIP items are created once from config and afterwards only reactivated.
		if (vipitems.Count == 0) {
			VipConfig conf = GameConfig.VipConfig;
			for (int i = 0; i < conf.VipInfo.Length; i++) {
				var go = Instantiate (Resources.Load ("UIPrefabs/VipItem")) as GameObject;
				go.transform.parent = Scor;
				go.transform.localScale = new Vector3 (1, 1, 1);
				VipItem it = go.GetComponent<VipItem> ();
				vipitems.Add (it);
				it.transform.localPosition = new Vector3 (VipItemBeginX + i * VipItemWidth, VipItemBeginY, 0);
				it.ShowItem (conf.VipInfo[i]);
			}
		}

		foreach (var item in vipitems) {
			item.gameObject.SetActive (true);
		}
	}

	void ShowByType(int type)
	{
		int ui = Desk.Players[0].Uid;

		if (CurrType == type) {
			return;
		}

		if (CurrType == 1) {
			PayItemHide();
		} else if (CurrType == 2) {
			VipItemHide();
		}

		CurrType = type;
		Scor.transform.localPosition = new Vector3 (ScorPosX, ScorPosY, 0);
		Scor.GetComponent<UIPanel>().clipOffset = new Vector2(ScorClipOffsetX, ScorClipOffsetY);
		if (type == 1) {
			Scor.GetComponent<UIScrollView> ().movement = UIScrollView.Movement.Vertical;
			// The amounts tab reloads the XML when the player uid changed or the list is empty;
			// otherwise it redraws the cached list.
			if (lastUid != ui || money.myPaylist.Count == 0) {
				lastUid = ui;
				LoadXML ();
			} else {
				showpayitems();
			}
		} else if (type == 2) {
			Scor.GetComponent<UIScrollView> ().movement = UIScrollView.Movement.Horizontal;
			VipItemShow();
		}
	}

	/// <summary>
	/// Clears the tab and the cached list, so the next Show on the amounts tab downloads the list
	/// again.
	/// </summary>
	public void Reset() {
		CurrType = 0;
		money.myPaylist.Clear();
	}
}

class PayGetOrderRet
{
	public PayGetOrderData data;
}

class PayGetOrderData
{
	public string order;
	public string sp_conf;
}
