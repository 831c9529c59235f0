using UnityEngine;

/// <summary>
/// DESK_MINNUM and DESK_MAXNUM are both 2, so every desk seats exactly two players. At the stated
/// rate, 3 diamonds equal 3000.
/// </summary>
public class HallConfig
{
    /// <summary>
    /// 钻石与现金比率
    /// </summary>
    public const int DIAMOND_TO_COIN_RATE = 1000;

    /// <summary>
    /// 每桌的最小人数
    /// </summary>
    public const int DESK_MINNUM = 2;

    /// <summary>
    /// 每桌的最大人数
    /// </summary>
    public const int DESK_MAXNUM = 2;

    /// <summary>
    /// 大厅登录 协议版本
    /// </summary>
    public const int Hall_Login_Ver = 2;

    /// <summary>
    /// 游戏登录 协议版本
    /// </summary>
    public const int Game_Login_Ver = 2;

    /// <summary>
    /// 房间内操作保险柜开关 是否是正常情况
    /// 由于游戏加载时间较长，需要快速响应保险柜操作
    /// Resources.Load 耗时非常严重
    /// 解决方案一加载 TipObject 预制，加载完成激活 (不好。引发资源游戏卡顿错觉)
    /// 解决方案二将 TipObject 缩放至极小 (比较好。无卡顿在后台加载 不易察觉 ) 
    /// </summary>
    /// <returns>
    /// true： 使用大厅的保险柜
    /// false: 使用游戏内置的保险柜
    /// </returns>
    public static bool OptSafebox()
    {
        // Evaluated on every call, so the result follows MessageLogic.IsInGameing as it changes.
        return MessageLogic.IsInGameing;
    }

    public static bool IsUnity3dPack = false;//relase package is false.

    public const string Android_Msg_Obj = "com.garratia.utils.Utils";

    public static string packageName = string.Empty;

    public static bool UIFrmChat_Enable = true;
    public static bool UIFrmChatBtns_Enable = true;

    public const string URL_Iphone_payBack_ = "http://pay.example/gameurl/pay/iap.php";

    public const string tmpKey = "YOUR_TMP_KEY";

    //是否显示每日赠送界面
    public static bool UIFrmTimePrize_Enable = false;
}
