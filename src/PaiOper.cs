/// <summary>
/// 牌的动作
/// </summary>
public enum PaiOper : byte
{
    /// <summary>
    /// Byte-sized; values start at 1, so a zero byte matches no member.
    /// </summary>
    OPER_CHUPAI = 1,    //出牌
    OPER_CHI_L = 2,     //左吃
    OPER_CHI_M = 3,     //中吃
    OPER_CHI_R = 4,     //右吃
    OPER_PENG = 5,      //碰
    OPER_MGANG = 6,     //明杠
    OPER_BGANG = 7,     //补杠
    OPER_AGANG = 8,     //暗杠
    OPER_PIZI = 9,      //痞子杠
    OPER_LAIZIG = 10,   //赖子杠
    OPER_HU = 11,       //胡
}
