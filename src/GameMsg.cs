/// <summary>
/// The game's own messages (cmd 4) to the game server, sent through MessageLogic.
/// </summary>
public class GameMsg
{
    private static GameMsg self = null;
    public static GameMsg Self
    {
        get
        {
            if (self == null)
                self = new GameMsg();
            return self;
        }
    }

    /// <summary>
    /// 4_1: sent when the player leaves the table while in state 20.
    /// </summary>
    public void SendMsg_4_1(bool b)
    {
        CDSMessageData msg = MessageLogic.NewMsg(4, 1);
        msg.WriteDate((byte)(b ? 1 : 0));
        MessageLogic.Send(msg);
    }
}
