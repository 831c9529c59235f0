/// <summary>
/// Message body for a received gift; every field, including result, is kept as a string.
/// </summary>
public class RecGiftJsonObj
{
	public string Cmd;
	public string Sub;
	public string result;
	public string msg;
	public string Extra;
	public string Payload;
}
