/// <summary>
/// Flat gift message body whose fields are all kept as strings.
/// </summary>
public class RecGiftJsonObj
{
	public string arr0;
	public string arr1;
	public string result;
	public string msg;
	public string arr7;
	public string arr8;
}
