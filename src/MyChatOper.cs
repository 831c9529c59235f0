/// <summary>
/// Answer of a friend operation: the reply JSON, the operation code (2 = add friend), the friend uid
/// and the text sent with it.
/// </summary>
public delegate void MyChatOper(string jsontext, int oper, string fuid, string sms);
