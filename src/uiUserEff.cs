using UnityEngine;

/// <summary>
/// One seat's effect slot: an item or star flies from here to another seat, whose score label then
/// shows for a while.
/// </summary>
public class uiUserEff : MonoBehaviour
{
    /// <summary>
    /// 飘分
    /// </summary>
    public UILabel piaofen;
    /// <summary>
    /// 接收点
    /// </summary>
    public Transform transRec;
    [SerializeField]
    UISprite eff;

    const float flyTime = 0.6f;
    const float showTime = 1.5f;

    public void Hide()
    {
        eff.gameObject.SetActive(false);
        piaofen.gameObject.SetActive(false);
    }

    public void Play(Transform target, int itemid, UILabel scoreLabel)
    {
        StartCoroutine(play(target, itemid, scoreLabel));
    }

    System.Collections.IEnumerator play(Transform target, int itemid, UILabel scoreLabel)
    {
        eff.spriteName = "item" + itemid.ToString();
        eff.gameObject.SetActive(true);
        TweenTransform tw = UITweener.Begin<TweenTransform>(eff.gameObject, flyTime);
        tw.from = transform;
        tw.to = target;
        yield return new WaitForSeconds(flyTime);
        eff.gameObject.SetActive(false);
        if (scoreLabel != null)
        {
            scoreLabel.gameObject.SetActive(true);
            yield return new WaitForSeconds(showTime);
            scoreLabel.gameObject.SetActive(false);
        }
    }
}
