/*
 * A lazily created singleton that tracks a share reward. Init fetches the share state and prizes
 * into Data, ShareCallback records a finished share, and GetPrize claims the reward. Data.state 1
 * means claimable and 2 means claimed. Each request has its own busy flag, so repeat calls are
 * dropped until that request's callback clears the flag. ShareCallback and GetPrizeCallback both
 * write Data.state, so they expect Init to have stored Data first.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class ShareManager
{
	private static ShareManager _instance = null;

	public static ShareManager Self {
		get {
			if (_instance == null) {
				_instance = new ShareManager ();
			}
			return _instance;
		}
	}

	private ShareManager () {}

	public ShareInitData Data;

	public bool IsInited {
		get {
			return Data != null;
		}
	}

	public bool IsPrizeGet {
		get {
			return Data != null && Data.state == 2;
		}
	}

	public bool IsPrizeCanGet {
		get {
			return Data != null && Data.state == 1;
		}
	}

	private bool isReqInit = false;
	public void Init () {
		if (isReqInit) {
			return;
		}
		isReqInit = true;
		ApiWWW.request ("Share", "init", null, null, new ApiWWWCallback(InitCallback));
	}

	private void InitCallback(int status, string msg, object arg, string text) {
		isReqInit = false;
		ShareInitRet info = new ShareInitRet ();
		try {
			// Data is replaced only when the reply carries a data object with a prize list;
			// otherwise the old Data stays and the share form is not notified.
			if (status == 0 && text != string.Empty) {
				info = JsonMapper.ToObject<ShareInitRet>(text);
				if (info.data != null && info.data.prize != null) {
					Data = info.data;
					UIManage.Self.GetFrm<UIFrmShare>().InitCallback();
				}
			}
		} catch(Exception e) {
			Debug.LogError ("ShareManager.InitCallback: StackTrace=" + e.StackTrace + ", Message=" + e.Message);
		}
	}

	private bool isReqGetPrize = false;
	public void GetPrize () {
		if (isReqGetPrize) {
			return;
		}
		isReqGetPrize = true;
		ApiWWW.request ("Share", "getPrize", null, null, new ApiWWWCallback(GetPrizeCallback));
	}

	private void GetPrizeCallback(int status, string msg, object arg, string text) {
		isReqGetPrize = false;
		ShareGetPrizeRet info = new ShareGetPrizeRet ();
		try {
			if (status == 0 && text != string.Empty) {
				info = JsonMapper.ToObject<ShareGetPrizeRet>(text);
				if (!string.IsNullOrEmpty (info.msg)) {
					UIManage.Self.GetFrm<UIFrmTipsModal>().Show(info.msg);
				}
				// Any successful, non-empty reply marks the prize as claimed and hides the share
				// form, whether or not msg was present.
				Data.state = 2;
				UIManage.Self.GetFrm<UIFrmShare>().Hide();
			} else {
				UIManage.Self.GetFrm<UIFrmTipsModal>().Show(msg);
			}
		} catch(Exception e) {
			Debug.LogError ("ShareManager.GetPrizeCallback: StackTrace=" + e.StackTrace + ", Message=" + e.Message);
		}
	}

	public void ShareCallback (string code)
	{
		// Code "0" means the share succeeded and makes the prize claimable; any other code shows a
		// failure tip.
		if (code == "0") {
			Data.state = 1;
			UIManage.Self.GetFrm<UIFrmShare>().SetComplete();
		} else {
			UIManage.Self.GetFrm<UIFrmTipsModal>().Show("分享失败");
		}
	}
}

public class ShareInitRet {
	public ShareInitData data;
}
public class ShareInitData {
	public int state;
	public List<SharePrize> prize;
	public ShareInfo info;
}
public class SharePrize {
	public int id;
	public int num;
}
public class ShareInfo {
	public string text;
	public string title;
	public string url;
}

public class ShareGetPrizeRet {
	public string msg;
	public ShareGetPrizeData data;
}

public class ShareGetPrizeData {
	public List<SharePrize> prize;
}
