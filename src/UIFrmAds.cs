using UnityEngine;

/// <summary>
/// The lobby's banner; a click opens its page.
/// </summary>
public class UIFrmAds : UIFrmBase
{
    [SerializeField]
    private UITexture texAds;

    private string url;

    public void SetAds(Texture2D tex, string url)
    {
        texAds.mainTexture = tex;
        this.url = url;
    }

    public void sm_ads_click()
    {
        Hide();
        UIManage.Self.OpenUrl(url);
    }

    public void sm_close_click()
    {
        Hide();
    }
}
