/*
 * Puts BaoXiangManager under this frame on Init and hides its Icon each time the frame is shown.
 */
using UnityEngine;

public class uiGameMain : UIFrmBase {

	void Awake()
	{
	}
	protected override void Init()
	{
		base.Init();
		BaoXiangManager.Self.SetParent(this.tranSelf);
	}
	public override void Show()
	{
		base.Show();
		BaoXiangManager.Self.Icon.Hide();
	}
	public override void Hide()
	{
		base.Hide();
	}
}
