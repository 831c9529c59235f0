/*
 * Spawns a floating score popup that shows a signed score and an optional caption, then animates
 * and removes itself. The static Show loads the prefab, parents it and calls the private Show. The
 * private Show colours the label by sign and builds one DOTween sequence: scale in, hold, then
 * rise and fade. The sequence auto-kills when it completes, and its OnKill destroys the object.
 * OnDestroy kills a sequence that is still running.
 */
using UnityEngine;
using DG.Tweening;
public class uiFenItem : MonoBehaviour {

	[SerializeField]
	UILabel lbTxt;
	[SerializeField]
	UITexture huXingBg;
	[SerializeField]
	UILabel huXing;
    Sequence mySequence;
	void Awake()
	{
		this.gameObject.SetActive(false);
	}
    void Show(string huxing, long fen)
    {
        this.gameObject.SetActive(true);
        // Negative scores keep the minus sign and others get a plus, so -35 shows "-35", 12 shows
        // "+12" and 0 shows "+0".
        this.lbTxt.text = (fen < 0 ? "-" : "+") + Mathf.Abs(fen);
        this.huXing.text = huxing;
        Color color, gradientTop, gradientBottom;
        if (fen < 0)
        {
            gradientTop = new Color32(229, 229, 229, 255);
            color = new Color32(255, 255, 255, 255);
            gradientBottom = new Color32(117, 145, 168, 255);
        }
        else
        {
            gradientTop = new Color32(255, 227, 135, 255);
            color =  new Color32(255, 255, 255, 255);
            gradientBottom = new Color32(255, 58, 0, 255);
        }
        this.lbTxt.color = color;
        this.lbTxt.gradientTop = gradientTop;
        this.lbTxt.gradientBottom = gradientBottom;

        // Both start at zero scale so the sequence can grow them in.
        this.lbTxt.transform.localScale = Vector3.zero;
        this.huXingBg.transform.localScale = Vector3.zero;

        const float scaleTime = 0.3f;
        const float time = 1f;

        mySequence = DOTween.Sequence();

        mySequence.SetAutoKill(true);

        mySequence.AppendInterval(0.1f);
        // With no caption, an equal wait stands in for the background's scale-in, so the later
        // steps happen at the same times.
        if (string.IsNullOrEmpty(huxing))
        {
            mySequence.AppendInterval(scaleTime);
        }
        else
        {
            mySequence.Append(huXingBg.transform.DOScale(Vector3.one, scaleTime).SetEase(Ease.InSine));
        }
        mySequence.Join(this.lbTxt.transform.DOScale(Vector3.one, scaleTime));
        // Timeline: 0.1s delay, 0.3s scale-in, 0.5s hold, then 1s rising 100 units while fading,
        // about 1.9s in all.
        mySequence.AppendInterval(0.5f);
        mySequence.Append(this.lbTxt.transform.DOLocalMoveY(100, time).SetRelative(true).SetEase(Ease.OutSine));
        mySequence.Join(DOTween.ToAlpha(() =>
        {
            return this.lbTxt.color;
        }, x =>
        {
            this.lbTxt.color = x;
        }, 0f, time).SetEase(Ease.OutSine));

        mySequence.Join(this.huXingBg.transform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.OutSine));
        mySequence.OnKill(() =>
        {
            Destroy(this.gameObject);
        });
    }
    /// <summary>
    /// Awake deactivates each new instance, and the private Show activates it again.
    /// </summary>
    public static void Show(Transform parent, string huxing, long fen)
    {
        GameObject go = Instantiate(Resources.Load("UIPrefabs/PiaoFen")) as GameObject;
        uiFenItem item = go.GetComponent<uiFenItem>();
        item.transform.parent = parent;
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;
        item.Show(huxing, fen);
    }
    void OnDestroy()
    {
        if (mySequence != null)
        {
            mySequence.Kill();
        }
    }
}
