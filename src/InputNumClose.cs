/// <summary>
/// Called with the value once an input is confirmed.
/// </summary>
public delegate void InputNumClose(string val);
