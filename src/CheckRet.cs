/// <summary>
/// Checks the typed value on confirm; false keeps the input open.
/// </summary>
public delegate bool CheckRet(string val);
