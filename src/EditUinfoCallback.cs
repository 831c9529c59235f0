/// <summary>
/// Callback receiving result, uid, edit type, new value and result text.
/// </summary>
public delegate void EditUinfoCallback(int result, int uid, int edittype, string editval, string resultdesc);
