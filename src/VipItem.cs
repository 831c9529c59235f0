/*
 * Activates itself, writes a Vip's name to the title child, and writes its description to the body
 * child with | turned into line breaks.
 */
using UnityEngine;

public class VipItem : MonoBehaviour
{
	public void ShowItem(Vip vip)
	{
		gameObject.SetActive(true);

		UILabel lbTitle = transform.Find("title").GetComponent<UILabel>();
		UILabel lbBody = transform.Find("body").GetComponent<UILabel>();

		if (lbTitle != null)
			lbTitle.text = vip.VipName;

		if (lbBody != null)
			lbBody.text = vip.Desc.Replace("|", "\n");
	}
}
