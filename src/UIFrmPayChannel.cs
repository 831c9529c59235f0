/*
 * Channel selection form. Show registers the static instance and resets the scroll area to a
 * horizontal layout, and close reopens the pay form.
 */
using UnityEngine;

public class UIFrmPayChannel : UIFrmBase
{
	private static UIFrmPayChannel self;
	[SerializeField] private Transform Scor;


	public static UIFrmPayChannel Self {
		get {
			return self;
		}
	}

	protected override void Init ()
	{
		base.Init ();
	}

	public override void Show () {
		self = this;
		base.Show ();
		Scor.transform.localPosition = new Vector3 (0, 3, 0);
		Scor.GetComponent<UIPanel> ().clipOffset = new Vector2 (-1, 217.4f);
		Scor.GetComponent<UIScrollView> ().movement = UIScrollView.Movement.Horizontal;
	}

	public void close () {
		UIManage.Self.GetFrm<UiFrmPay> ().Show ();
	}
} 
