/// <summary>
/// Callback signature taking one gameid value and returning nothing.
/// </summary>
public delegate void DownGameIcoCallBack(gameid g);
