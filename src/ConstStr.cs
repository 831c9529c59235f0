/// <summary>
/// 大厅的提示文字(Resources/Config/ConstString.xml), 元素名对应字段名
/// </summary>
public class ConstStr
{
    /// <summary>
    /// One public string per text, with no logic. ConstString deserializes it once from the
    /// Config/ConstString asset into ConstString.Constring.
    /// </summary>
    public string strAskPrize;
    public string strBaoFangTip1;
    public string strBaoFangTip2;
    /// <summary>
    /// The texts marked {0} here and below are format templates with a single slot. strCaifuIndex
    /// and strCaifuIndex1 both take the rank.
    /// </summary>
    public string strBaoFangHao;        //{0} 房号
    public string strCaifuIndex;        //{0} 名次
    public string strCaifuIndex1;       //{0} 名次
    public string strCoinRank;
    public string strVipRank;
    public string strMenRank;
    public string strCharmRank;
    public string strChatTip1;
    public string strChatTip2;
    public string strCheckVer;
    public string strEditUser;
    public string strGetDiBao;          //{0} 数量
    public string strGetDiBaoOver;
    public string strImgUploading;
    public string strJiangLi;
    /// <summary>
    /// strJinYan's slot takes a player's nickname.
    /// </summary>
    public string strJinYan;            //{0} 昵称
    public string strKickLogin;
    public string strLoadGame;
    public string strLoginTip8;
    public string strLoginTip12;
    public string strLoginTip13;
    public string strLogining;
    public string strMaxLevel;
    public string strMianFei;
    public string strMissNet;
    public string strMissRestart;
    public string strNoLeave;
    public string strNoPlayer;
    /// <summary>
    /// strPayDesc and strPayTitle both take the same amount in their {0} slot.
    /// </summary>
    public string strPayDesc;           //{0} 金额
    public string strPayTitle;          //{0} 金额
    public string strRenWuJinDu;
    public string strRestart;
    public string strRoomCreateFalse;
    public string strRoomInGameCreateFalse;
    public string strShuRuBaoFang;
    public string strTaskSay;
    public string strWait;
    public string strYuan;
}
