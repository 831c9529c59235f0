/// <summary>
/// Message body for a sent gift, with the send record nested under arr8.
/// </summary>
public class SendGiftJsonObj
{
	public string arr0;
	public string arr1;
	public string result;
	public string msg;
	public string arr7;
	public SendGiftArr8 arr8;
}
	
public class SendGiftArr8
{
	public string tid;
	public string sms;	
	public string stime;
}
