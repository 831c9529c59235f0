/// <summary>
/// Gift list message; each GiftItems entry carries the tool id, count and type as strings.
/// </summary>
public class RecGiftListJsonObj
{
	public string Cmd;
	public string Sub;
	public string result;
	public string msg;
	public string Extra;
	public rec_giftitem[] GiftItems;
}

public class rec_giftitem
{
	public string toolid;
	public string num;
	public string type;
}
