/*
 * Prompt form opened with a player, an index and a room. buyld opens the pay form. Closing hides
 * the form and, when the stored index is below 2, sends a message and leaves the game.
 */
using System;
using UnityEngine;

public class UIFrmPayOne : UIFrmBase
{
	private static UIFrmPayOne self;

	public static UIFrmPayOne Self {
		get {
			return self;
		}
	}

	private void Awake () {
		if (self == null) {
			self = this;
		}
	}

	protected override void Init ()
	{
		base.Init ();
		tranSelf.localScale = new UnityEngine.Vector3 (1.1f, 1.1f, 1.1f);
	}

	private Player myplayer;
	private RoomType curroom;
	private int showidx;
	private int lastUid;
	public void Show (Player p, int idx, RoomType room) {
		int u = Desk.Players[0].Uid;

		myplayer = p;
		showidx = idx;
		curroom = room;

		Show ();
	}

	public void payResult () {
		sm_close ();
	}

	public void buyld () {
		UIManage.Self.GetFrm<UiFrmPay> ().Show ();
	}

	public void sm_close () {
		Hide ();
		try {
			// Hide has already run, and any exception from sending or leaving is ignored.
			if (showidx < 2) {
				MessageLogic.SendMsg_2_30 ();
				UIManage.Self.LeaveGame();
			}
		} catch (Exception) {
		}
	}
}
