/*
 * Static helpers for the client: the test account from GameConfig, Unix time, quitting the app,
 * and VIP levels worked out from coin6.
 */
using System;
using System.Collections;
using LitJson;
using UnityEngine;

public class GameSDK
{
    /// <summary>
    /// 本机保存的账号: 这里是设置文件里的测试账号
    /// </summary>
    public static bool GetPlayerInfo(int gameId, ref string userid, ref string pwd, ref int sp)
    {
        userid = GameConfig.TestUserid;
        pwd = GameConfig.TestPwd;
        // The result is true only when the configured test userid is non-empty; gameId and sp are
        // not touched.
        return !string.IsNullOrEmpty(userid);
    }

    /// <summary>
    /// 当前时间(秒)
    /// </summary>
    public static long GetCurrTime()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    public static void ExitApp()
    {
        Application.Quit();
    }

    /// <summary>
    /// VIP 经验每 100 升一级
    /// </summary>
    public static int GetVIPLevel(long coin6)
    {
        return (int)(coin6 / 100);
    }

    /// <summary>
    /// 每 5 级为一个等级图标
    /// </summary>
    public static int GetVipLevelByCoin6(long coin6)
    {
        // For example, coin6 1234 gives VIP level 12, which gives icon level 2.
        return GetVIPLevel(coin6) / 5;
    }
}
