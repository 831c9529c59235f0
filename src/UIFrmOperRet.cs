/// <summary>
/// The button picked in a window: 0 the first (confirm), 1 the other.
/// </summary>
public delegate void UIFrmOperRet(int val);
