/*
 * Holds shared label font colors for the UI, plus a helper that applies the blue one as a label's
 * effect color.
 */
using UnityEngine;

public class UIHelper
{
    // 界面上字体的颜色
    public static readonly Color FontColor_red = new Color32(83, 8, 18, 255);
    /// <summary>
    /// Color32 takes byte channels from 0 to 255 and converts implicitly to the float Color.
    /// </summary>
    public static readonly Color FontColor_green = new Color32(16, 57, 61, 255);
    public static readonly Color FontColor_orange = new Color32(135, 54, 3, 255);
    public static readonly Color FontColor_blue = new Color32(5, 42, 62, 255);
    public static readonly Color FontColor_white = new Color32(50, 50, 50, 255);

    public static void SetBtnColor(UILabel btntxt, UISprite sp, int c)
    {
        btntxt.effectColor = FontColor_blue;
    }
}
