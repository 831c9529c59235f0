/// <summary>
/// Message body for a sent gift, with the send record nested under Detail.
/// </summary>
public class SendGiftJsonObj
{
	public string Cmd;
	public string Sub;
	public string result;
	public string msg;
	public string Extra;
	public SendGiftArr8 Detail;
}
	
public class SendGiftArr8
{
	public string tid;
	public string sms;	
	public string stime;
}
