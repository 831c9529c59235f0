/// <summary>
/// Answer of an ApiWWW request: status 0 is success, text the whole reply for the caller to parse.
/// </summary>
public delegate void ApiWWWCallback(int status, string msg, object arg, string text);
