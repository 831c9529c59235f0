/// <summary>
/// Like the received-gift message, plus Sign and Token strings that travel with the payload.
/// </summary>
public class HiddenGiftJsonObj
{
	public string arr0;
	public string arr1;
	public string result;
	public string msg;
	public string arr7;
	public string arr8;
	public string Sign; 
	public string Token;
}
