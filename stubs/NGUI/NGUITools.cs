// Stands in for NGUI's NGUITools and Localization: activating objects; the current language, chosen
// among the languages of Resources/Localization (a CSV whose first row is "KEY,<language>,...").
using UnityEngine;

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }
}

public static class Localization
{
    static string[] languages;
    static bool loaded;
    static string mLanguage;

    /// <summary>The languages of the table; null when there is none.</summary>
    public static string[] knownLanguages
    {
        get
        {
            if (!loaded)
            {
                loaded = true;
                TextAsset asset = Resources.Load<TextAsset>("Localization");
                if (asset != null)
                {
                    string header = asset.text.Split('\n')[0].Trim();
                    string[] cols = header.Split(',');
                    languages = new string[cols.Length - 1];
                    System.Array.Copy(cols, 1, languages, 0, languages.Length);
                }
            }
            return languages;
        }
    }

    /// <summary>The current language; a language the table doesn't know is refused.</summary>
    public static string language
    {
        get
        {
            if (mLanguage == null)
            {
                string[] known = knownLanguages;
                mLanguage = known != null && known.Length > 0 ? known[0] : "English";
            }
            return mLanguage;
        }
        set
        {
            string[] known = knownLanguages;
            if (known != null && System.Array.IndexOf(known, value) < 0) return;
            mLanguage = value;
        }
    }
}
