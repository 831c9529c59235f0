using UnityEngine;

/// <summary>
/// Very simple example script that switched the language based on the popup list selection.
/// </summary>

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Start ()
	{
		mList = GetComponent<UIPopupList>();

		// The popup is refilled only when languages are known. Otherwise its designed items stay.
		if (Localization.knownLanguages != null)
		{
			mList.items.Clear();

			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
				mList.items.Add(Localization.knownLanguages[i]);

			// Set after filling so that the popup shows the active language.
			mList.value = Localization.language;
		}

        EventDelegate.Add(mList.onChange, OnChange);
	}

	void OnChange ()
	{
        // UIPopupList.current is the list that raised onChange.
        Localization.language = UIPopupList.current.value;
	}
}
