/*
 * One tile in the exchange list, showing a prize's name, remaining count and icon. Show stores the
 * info, writes the labels and requests the icon. The icon comes from GameWWW by the prize URL and
 * is cached locally under an MD5 hash of that URL. It is applied either at once or later through
 * the download callback, and SetIcon scales it to a fixed width of 90 while keeping its aspect
 * ratio.
 */
using System;
using UnityEngine;

/// <summary>
/// 物品显示界面
/// </summary>
public class UITicketExchangeItem : MonoBehaviour
{
    private UILabel PrizeNameLabel;
    private UILabel PrizeNumLabel;
    private UITexture PrizeIconTexture;
    /// <summary>
    /// Cached icon; once it is set, GetIcon sends no more requests.
    /// </summary>
    private Texture2D PrizeIconMainTexture;
    /// <summary>
    /// 物品信息
    /// </summary>
    public TicketExchangeInfo Info;
    private const int MAX_WIDTH = 90;

    void Awake()
    {
        PrizeNameLabel = transform.Find("PrizeNameLabel").GetComponent<UILabel>();
        PrizeNumLabel = transform.Find("PrizeNumLabel").GetComponent<UILabel>();
        PrizeIconTexture = transform.Find("PrizeIconTexture").GetComponent<UITexture>();
    }

    void Start()
    { 
    }
    /// <summary>
    /// 重新刷新界面
    /// </summary>
    public void Refresh()
    {
        if (Info != null)
        {
            Show(Info);
        }
    }
    /// <summary>
    /// 显示，切换时屏蔽
    /// </summary>
    /// <param name="info"></param>
    public void Show(TicketExchangeInfo info)
    {
        Info = info;
        // g_left gets the suffix 件, e.g. 5 becomes 5件.
        PrizeNumLabel.text = Info.g_left.ToString() + "件";
        PrizeNameLabel.text = Info.name;
        GetIcon();
        SetIcon();
    }

    public void OnClick()
    {
        UIManage.Self.GetFrm<UIFrmTicketExchange>().ShowDetail(Info);
    }

    /// <summary>
    /// 重新下载图片
    /// </summary>
    /// <returns></returns>
    public Texture2D GetIcon()
    {
        if (PrizeIconMainTexture == null)
        {
            string url = Info.pic;
            string localPath = GameConfig.ExchangeImgPath + GameMath.getMd5Hash(Info.pic);

            Texture2D tex = GameWWW.GetTexture(localPath, url, null, GetimgCallback);
            if (tex != null)
            {
                PrizeIconMainTexture = tex;
            }

        }
        return PrizeIconMainTexture;
    }

    private void GetimgCallback(int ret, Texture2D Tex, System.Object arg)
    {
        if (ret == 0)
        {
            PrizeIconMainTexture = Tex;
            SetIcon();
        }
    }

    private void SetIcon()
    {
        PrizeIconTexture.mainTexture = PrizeIconMainTexture;
        // With no texture yet the widget is cleared and keeps its size until the callback arrives.
        if (PrizeIconMainTexture == null)
        {
            return;
        }
        // Height follows the aspect ratio at width 90: a 200x100 texture gives 90*100/200 = 45.
        // The float keeps the result from being cut down to a whole number before the final cast.
        PrizeIconTexture.height = (int)((float)MAX_WIDTH * PrizeIconMainTexture.height / PrizeIconMainTexture.width);
        PrizeIconTexture.width = UITicketExchangeItem.MAX_WIDTH;   
    }
}
