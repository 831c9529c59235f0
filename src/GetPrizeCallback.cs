/// <summary>
/// Receives the server's result and text, plus the requested prizetype and daynum.
/// </summary>
public delegate void GetPrizeCallback(int result, string resultdesc, int prizetype, int daynum);
