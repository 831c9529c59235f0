/// <summary>
/// Gift list message; each arr8 entry carries the tool id, count and type as strings.
/// </summary>
public class RecGiftListJsonObj
{
	public string arr0;
	public string arr1;
	public string result;
	public string msg;
	public string arr7;
	public rec_giftitem[] arr8;
}

public class rec_giftitem
{
	public string toolid;
	public string num;
	public string type;
}
