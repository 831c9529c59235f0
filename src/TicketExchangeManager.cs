/*
 * A singleton holding ticket exchange state. init loads the exchange entries, the player's item
 * value and the saved contact. exchange submits one exchange and patches the matching cached
 * entries, and contact saves delivery details. Each reply is parsed with LitJson, and on success
 * it is stored in the shared fields before the ticket exchange form is notified. exchange only
 * edits entries already in InfoList, so init must have filled the list first.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class TicketExchangeManager
{
	private static TicketExchangeManager _instance = null;

	public static TicketExchangeManager Self {
		get {
			if (_instance == null) {
				_instance = new TicketExchangeManager ();
			}
			return _instance;
		}
	}

	private TicketExchangeManager () {}

	public int ItemVal;
	public List<TicketExchangeInfo> InfoList = new List<TicketExchangeInfo> ();
	public TicketExchangeContact Contact;

	public const int ITEM_TYPE_2 = 1000;
	public const int ITEM_TYPE_3 = 1001;

	public void init(int type) {
		var postData = new Dictionary<string, string> {
			{ "req_type", type.ToString() },
		};
		// The request type is passed as the callback argument, but initCallback does not read it.
		ApiWWW.request ("Act", "ticketExchangeInit",  postData, type, new ApiWWWCallback(initCallback));
	}

	private void initCallback(int status, string msg, object arg, string text) {
		TicketExchangeInfoRet info = new TicketExchangeInfoRet ();
		try {
			if (status == 0 && text != string.Empty) {
				info = JsonMapper.ToObject<TicketExchangeInfoRet>(text);
				// A reply without data leaves the old list, value and contact in place and does
				// not notify the form.
				if (info.data != null) {
					InfoList = info.data.list;
					ItemVal = info.data.item_val;
					Contact = info.data.contact;
					UIManage.Self.GetFrm<UIFrmTicketExchange>().ShowCallback();
				}
			}
		} catch(Exception e) {
			Debug.LogError ("TicketExchangeManager.initCallback: StackTrace=" + e.StackTrace + ", Message=" + e.Message);
		}
	}

	public void exchange(int type, int id) {
		var postData = new Dictionary<string, string> {
			{ "req_type", type.ToString() },
			{ "req_id", id.ToString() },
		};
		// The posted dictionary is also the callback argument, so the form receives the type and
		// id that were sent.
		ApiWWW.request ("Act", "ticketExchange",  postData, postData, new ApiWWWCallback(exchangeCallback));
	}

	private void exchangeCallback(int status, string msg, object arg, string text) {
		TicketExchangeRet info = new TicketExchangeRet ();
		TicketExchangeData data = null;
		try {
			if (status == 0 && text != string.Empty) {
				info = JsonMapper.ToObject<TicketExchangeRet>(text);
				if (info.data != null) {
					data = info.data;
					// Every entry with the same ex_item gets the new my_val, while only the entry
					// whose autoid equals req_id gets the new left and total counts.
					foreach (var v in InfoList) {
						if (v.ex_item == data.ex_item) {
							v.my_val = data.my_val;
						}
						if (v.autoid == data.req_id) {
							v.g_left = data.g_left;
							v.g_val = data.g_val;
							v.u_left = data.u_left;
							v.u_val = data.u_val;
						}
					}
				}
			}
		} catch(Exception e) {
			Debug.LogError ("TicketExchangeManager.exchangeCallback: StackTrace=" + e.StackTrace + ", Message=" + e.Message);
		}
		// The form hears the outcome in every case; data is null when the request failed, the
		// reply lacked data or parsing threw.
		UIManage.Self.GetFrm<UIFrmTicketExchange>().ExchangeCallback(status, msg, arg, data);
	}

	public void contact(int type, string tel, string name, string address) {
		var postData = new Dictionary<string, string> {
			{ "req_type", type.ToString() },
			{"req_tel", tel},
			{"req_name", name},
			{"req_address", address},
		};
		ApiWWW.request ("Act", "ticketExchangeContact", postData, null, new ApiWWWCallback(contactCallback));
	}

	private void contactCallback(int status, string msg, object arg, string text) {
		TicketExchangeContactRet info = new TicketExchangeContactRet ();
		try {
			if (status == 0 && text != string.Empty) {
				info = JsonMapper.ToObject<TicketExchangeContactRet>(text);
				// Contact is updated and the form notified only for a successful reply with data;
				// anything else is silent except for exception logging.
				if (info.data != null) {
					Contact = info.data.contact;
					UIManage.Self.GetFrm<UIFrmTicketExchange>().SetContactSuccess();
				}
			}
		} catch(Exception e) {
			Debug.LogError ("TicketExchangeManager.contactCallback: StackTrace=" + e.StackTrace + ", Message=" + e.Message);
		}
	}

	/// <summary>
	/// Type 2 maps to item 1000, and every other type maps to 1001.
	/// </summary>
	public int GetItemTypeId(int type) {
		return type == 2 ? ITEM_TYPE_2 : ITEM_TYPE_3;
	}

	public String GetItemTypeName(int type) {
		int id = GetItemTypeId (type);
		ItemSrc item = GameConfig.SrcItemList.GetSrcItemById (id);
		return item.SrcName;
	}

	/// <summary>
	/// Linear search by autoid; it returns null when no cached entry matches, including before init
	/// has filled the list.
	/// </summary>
	public TicketExchangeInfo GetInfoById(int id) {
		foreach (var v in InfoList) {
			if (id == v.autoid) {
				return v;
			}
		}
		return null;
	}

	/// <summary>
	/// Limit types 1 to 5 map to a period word, and types 1 and 5 give the same word; any other
	/// value gives an empty string.
	/// </summary>
	public string GetTypeDesc(int type) {
		string desc = string.Empty;
		if (type == 1) {
			desc = "今日";
		} else if (type == 2) {
			desc = "本周";
		} else if (type == 3) {
			desc = "本月";
		}else if (type == 4) {
			desc = "本年度";
		}else if (type == 5) {
			desc = "今日";
		}
		return desc;
	}
}

public class TicketExchangeInfoRet {
	public TicketExchangeInfoData data;
}

public class TicketExchangeInfoData {
	public List<TicketExchangeInfo> list;
	public int item_val;
	public TicketExchangeContact contact;
}

/// <summary>
/// One exchange entry; exchange and GetInfoById identify it by autoid.
/// </summary>
public class TicketExchangeInfo {
	public int autoid;				//索引
	public int type;				//分类
	public int item;				//类型
	public int val;					//每日限制
	public int ex_item;				//兑换类型
	public int ex_val;				//兑换金额
	public int my_val;				//用户已兑换喜数
	public int g_left;				//实物已兑换
	public int g_val;				//实物总数量
	public int u_left;				//已兑换
	public int u_val;				//总数量
	public int u_type;				//限制类型
	public string u_time;			//时间
	public int g_type;				//限制类型
	public string g_time;			//时间
	public string name;				//名称
	public string info;				//描述
	public string pic;				//图片		
}

public class TicketExchangeContact {
	public int uid;
	public string tel;
	public string name;
	public string address;
}

public class TicketExchangeRet {
	public TicketExchangeData data;
}

public class TicketExchangeData {
	public int req_id;
	public int req_type;
	public int my_val;
	public int ex_item;
	public int g_left;
	public int g_val;
	public int u_left;
	public int u_val;
	public string msg;
}

public class TicketExchangeContactRet {
	public TicketExchangeContactData data;
}

public class TicketExchangeContactData {
	public TicketExchangeContact contact;
}
