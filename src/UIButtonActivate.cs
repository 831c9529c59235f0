using UnityEngine;

/// <summary>
/// Simple script that can switch between two states when wired to the button's OnClick.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	/// <summary>
	/// Object that will get activated.
	/// </summary>

	public GameObject target;

	/// <summary>
	/// New state for the target object.
	/// </summary>

	public bool state = true;

	void OnClick ()
	{
		// Sets the fixed state rather than toggling, so repeated clicks give the same result.
		// Without a target, nothing happens.
		if (target != null) NGUITools.SetActive(target, state);
	}
}
