/// <summary>
/// Like the received-gift message, plus Sign and Token strings that travel with the payload.
/// </summary>
public class HiddenGiftJsonObj
{
	public string Cmd;
	public string Sub;
	public string result;
	public string msg;
	public string Extra;
	public string Payload;
	public string Sign; 
	public string Token;
}
