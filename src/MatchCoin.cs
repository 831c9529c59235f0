/// <summary>
/// 成就奖励的一项(2_50)
/// </summary>
public class MatchCoin
{
    public int coinType;
    public long coinNum;
}
