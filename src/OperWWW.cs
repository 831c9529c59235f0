/// <summary>
/// The recharge package list of the web server, and the friend operations' event.
/// </summary>
public class OperWWW
{
    private static OperWWW self;
    public static OperWWW Self
    {
        get
        {
            if (self == null)
            {
                self = new OperWWW();
            }
            return self;
        }
    }

    /// <summary>
    /// Raised with the reply of a friend operation.
    /// </summary>
    public event MyChatOper event_mychatoper;

    /// <summary>
    /// The addresses of the recharge package XML for the current sp and player, one per mirror.
    /// </summary>
    public static string[] GetChongzhi_Url()
    {
        return new string[] { GameConfig.URL_Web + "pay/" + GameConfig.GameCurrSP + ".xml?uid=" + Desk.Players[0].Uid };
    }

    /// <summary>
    /// Takes the downloaded recharge package XML; the pay form builds its rows itself, so nothing is kept.
    /// </summary>
    public static void PushXML(string xml)
    {
    }
}
