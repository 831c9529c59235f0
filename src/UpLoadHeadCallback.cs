/// <summary>
/// Callback taking a result code, its description and a file name.
/// </summary>
public delegate void UpLoadHeadCallback(int result, string resultdesc, string filename);
