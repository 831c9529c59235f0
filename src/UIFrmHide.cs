/// <summary>
/// A window's state as UIManage.GetFrmState gives it.
/// </summary>
public enum UIFrmHide { None = -1, Hide = 0, Visible = 1 }
