/*
 * Loads the game's display strings from the XML text asset "game/gameString" into one shared
 * CNString instance. Init must run before any code reads GameString.cnString, because the field
 * stays null until then. Other panels read the fields directly; the scoring panel compares fan
 * item names against them and appends Sf_fan to fan counts.
 */
using UnityEngine;

/// <summary>
/// String.格式:游戏编码 + 中文字符串 + 产生/使用处
/// 如:rlmj_结束/d_房间退出按钮
/// </summary>

public class GameString
{
	/// <summary>
	/// Shared by all readers and replaced on every Init call, so a later Init swaps the whole set
	/// at once.
	/// </summary>
	public static CNString cnString;
	
	/// <summary>
	/// Loads the asset first, then deserializes its full text into a new CNString.
	/// </summary>
	public static void Init()
	{
		TextAsset asset = HallResHelper.LoadTexgAsset("game/gameString");
		cnString = XMlDesSer.XmlDeserialize<CNString>(asset.text);
	}
}

/// <summary>
/// Plain holder of public string fields that the deserializer fills by name. Any field with no
/// matching element in the XML stays null.
/// </summary>
public class CNString
{
	//胡牌
	public string Hu_FengYiSe;
	/// <summary>
	/// Field names are matched exactly, so an entry in the XML must use the same spelling and case
	/// as its field.
	/// </summary>
	public string Hu_JiangYiSe;
	public string Hu_QingYiSe;
	public string Hu_PengPengHu;
	public string Hu_QuanQiuRen;
	public string Hu_HaiDiLao;
	public string Hu_GangKai;
	public string Hu_Coin;
	public string Hu_GangPao;
	public string Hu_PiHu;
	public string Hu_QiangGang;
	public string Hu_QiDui;
	public string Hu_QuanDaiYao;
	public string Hu_JiangDuiZi;
	public string Hu_QingDuiZi;
	public string Hu_QingQiDui;
	public string Hu_LongQiDui;
	public string Hu_QingLongQiDui;
	public string Hu_JiangQiDui;
	public string Hu_ShuangLongQiDui;
    public string Hu_SanLongQiDui;
	public string Hu_YaoJiuQiDui;
	public string Hu_TianHu;
	public string Hu_DiHu;
    public string Hu_Long;
    public string Hu_Shuanglong;
    public string Hu_Sanlong;
	public string Hu_Jia;
	
	
	//算番
	public string Sf_mgang;
	public string Sf_agang;
	public string Sf_zimo;
	public string Sf_fangcong;
	public string Sf_zhuang;
	public string Sf_yinhu;
	/// <summary>
	/// The sf_ fields are lower case and the Sf_ fields upper case. Each is a distinct name, and
	/// the XML must match whichever case the field uses.
	/// </summary>
	public string sf_chajiao;
	public string sf_buting;
	public string sf_huazhu;
	public string sf_dianpao;
	public string sf_guafengxiayu;
	public string sf_chahuazhu;
    public string Sf_chumen;
	public string Sf_dijin;
	public string Sf_cfbl;
	public string Sf_tong;
	public string Sf_tiao;
	public string Sf_wan;
	/// <summary>
	/// The Que_ entries belong to the same scoring group even though their prefix differs.
	/// </summary>
	public string Que_tong;
	public string Que_tiao;
	public string Que_wan;
	public string sf_daigen;
	public string sf_gangkai;
	public string sf_gangpao;
	public string Sf_bei;
	public string Hu_jiabei;
	public string Hu_weidaqihu;
	
	//番型
	public string FIX_BXGHAI;
	/// <summary>
	/// The FIX_ entries sit in the fan type group alongside the HTY_ entries that follow.
	/// </summary>
	public string FIX_BWDAN;
	public string FIX_FYSE;
	public string FIX_TIANHU;
	public string FIX_DIHU;
	public string FIX_QINGYISE;
	public string FIX_RENHU;
	public string FIX_TIANTING;
	public string FIX_DY5;
	public string FIX_XY5;
	public string FIX_HDLYUE;
	public string FIX_HDMYU;
	public string FIX_GANGKAI;
	public string FIX_QIANGGANG;
	public string FIX_JUEZHANG;
	public string FIX_MENQING;
	public string FIX_NO19F;
	public string FIX_TINGPAI;
	public string FIX_ZIMO;
	public string FIX_HUA;
	public string FIX_BAOPAI;
	public string HTY_DSXI;
	public string HTY_DSYUAN;
	public string HTY_JLBDEBF;
	public string HTY_4GANG;
	public string HTY_LQDUI;
	public string HTY_XSXI;
	public string HTY_XSYUAN;
	public string HTY_4ANKE;
	public string HTY_YSSLHUI;
	public string HTY_YS4TSHUN;
	public string HTY_YS4JGAO;
	public string HTY_YS4BGAO;
	public string HTY_3GANG;
	public string HTY_HUN19;
	public string HTY_QDUI;
	public string HTY_YS3TSHUN;
	public string HTY_YS3JGAO;
	public string HTY_YS3BGAO;
	public string HTY_QINGLONG;
	public string HTY_3ANKE;
	public string HTY_3FENGKE;
	public string HTY_PPH;
	public string HTY_HYSE;
	public string HTY_QQREN;
	public string HTY_2ANGANG;
	public string HTY_2JIANKE;
	public string HTY_BQREN;
	public string HTY_QDYAO;
	public string HTY_2MINGGANG;
	public string HTY_JIANKE;
	public string HTY_PINGHU;
	/// <summary>
	/// The scoring panel compares an item's name with this text and, on a match, shows the item
	/// without a fan count.
	/// </summary>
	public string HTY_4GUI1;
	public string HTY_2ANKE;
	public string HTY_ANGANG;
	public string HTY_YBGAO;
	public string HTY_LIANSHUN;
	public string HTY_LAOSFU;
	/// <summary>
	/// Also matched by the scoring panel, which then shows the item without a fan count.
	/// </summary>
	public string HTY_19KE;
	public string HTY_MINGGANG;
	public string HTY_BIANZHANG;
	public string HTY_KANZHGANG;
	public string HTY_DDJIANG;
	public string HTY_258;

    public string DaFeiDS;
	
	public string Sf_kaikou;
	public string Sf_zfgang;
	public string Sf_lzgang;
	public string Sf_heji;
	/// <summary>
	/// Suffix added after a fan count on the scoring panel. For example, a fan of 3 is shown as "3"
	/// followed by this text.
	/// </summary>
	public string Sf_fan;

	public string Sf_sfjs;
	public string Sf_djjb;
	public string Sf_jiabei;
	
	//摆牌
	public string Tp_paidui;
	public string Tp_likai;
	public string Tp_wait;
	public string Sf_pizi;

	//btn
	public string btn_Start;
	public string btn_ChangeDesk;
	public string btn_QuitDesk;

	public string gametip_exitDesk;


	//喇叭
	public string strLabaIdle;
	public string strZanWeiKaiFang;
}
