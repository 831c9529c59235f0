/// <summary>
/// Checks a typed value before it is taken; false keeps the input open.
/// </summary>
public delegate bool CheckVal(string val);
