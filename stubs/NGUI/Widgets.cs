// Stands in for NGUI's widgets: UIWidget (colour, alpha, size), UILabel (text; its size follows the text),
// UISprite (sprite name), UITexture (texture) and UIPanel (depth, alpha, clip offset).
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    [SerializeField]
    protected Color mColor = Color.white;
    [SerializeField]
    protected int mWidth = 100;
    [SerializeField]
    protected int mHeight = 100;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public virtual int width
    {
        get { return mWidth; }
        set { mWidth = value; }
    }

    public virtual int height
    {
        get { return mHeight; }
        set { mHeight = value; }
    }
}

public class UILabel : UIWidget
{
    [SerializeField]
    string mText = "";
    [SerializeField]
    int mFontSize = 20;
    [SerializeField]
    Color mEffectColor = Color.black;
    [SerializeField]
    Color mGradientTop = Color.white;
    [SerializeField]
    Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);

    /// <summary>The text; setting it resizes the label to fit (a wide character is fontSize wide, others half).</summary>
    public string text
    {
        get { return mText; }
        set
        {
            mText = value ?? "";
            int w = 0, lines = 0;
            foreach (string line in mText.Split('\n'))
            {
                int lw = 0;
                // The width is a fixed-width guess: any char at 0x2E80 or above counts fontSize
                // and others count half, rounded up. For example, "ab中" at size 20 gives 10+10+20
                // = 40 wide and 20 high. NGUI measures with the real font, and with its default
                // overflow it does not resize the label at all.
                foreach (char c in line) lw += c >= 0x2E80 ? mFontSize : (mFontSize + 1) / 2;
                w = Math.Max(w, lw);
                lines++;
            }
            mWidth = w;
            mHeight = lines * mFontSize;
        }
    }

    public Color effectColor
    {
        get { return mEffectColor; }
        set { mEffectColor = value; }
    }

    public Color gradientTop
    {
        get { return mGradientTop; }
        set { mGradientTop = value; }
    }

    public Color gradientBottom
    {
        get { return mGradientBottom; }
        set { mGradientBottom = value; }
    }
}

public class UISprite : UIWidget
{
    [SerializeField]
    string mSpriteName = "";

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }
}

public class UITexture : UIWidget
{
    [SerializeField]
    Texture mTexture;

    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }
}

public class UIPanel : MonoBehaviour
{
    [SerializeField]
    int mDepth;
    [SerializeField]
    float mAlpha = 1f;
    [SerializeField]
    Vector2 mClipOffset;

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set { mClipOffset = value; }
    }
}
