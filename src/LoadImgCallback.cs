using UnityEngine;

/// <summary>
/// An image is ready (ret 0) or could not be had (ret not 0, Tex null).
/// </summary>
public delegate void LoadImgCallback(int ret, Texture2D Tex, object arg);
