/// <summary>
/// Result state of a prize exchange (GameConfig.enPrizeRetState).
/// </summary>
public delegate void AwardCallBack(int ret);
