/// <summary>
/// A window finished showing or hiding.
/// </summary>
public delegate void UIFrmDone();
