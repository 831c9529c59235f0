/*
 * Reads and stores the player's login credentials from three sources: an Android class reached
 * through the Java bridge, GameSDK's stored player info, and a JSON account-list file.
 * SaveAccountList builds an AccountInfo from the current login and publishes it as
 * MessageLogic.CurAccount. It then writes the whole list back to the file. ReadeAccountList parses
 * that file into an AccountListInfo. GetUserInfoFromPubpath_Local takes entry 0 of the parsed list
 * as the account to reuse, which works because saving inserts the current account at index 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Account信息
/// </summary>

public class Account
{
    /// <summary>
    /// Only the Android path is consulted. Only userid and pwd can change, so nick, sp and gameid
    /// keep whatever values the caller passed in.
    /// </summary>
    public static bool GetUserInfo_FromExternal(ref string userid, ref string pwd, ref string nick, ref int sp, ref int gameid)
    {
        //android调用
        bool bRet = false;
        bRet = GetUserInfoFrom_AndroidActivity(ref userid, ref pwd, ref nick, ref sp);
        return bRet;
    }

    public static bool GetUserInfoFrom_Local(ref string userid, ref string pwd, ref string nick, ref int sp)
    {
        // nick is not handed to GameSDK, so it keeps the caller's value; the result is whatever
        // GameSDK.GetPlayerInfo reports for the configured GameId.
        return GameSDK.GetPlayerInfo(GameConfig.GameId, ref userid, ref pwd, ref sp);
    }

    static bool GetUserInfoFrom_AndroidActivity(ref string userid, ref string pwd, ref string nick, ref int sp)
    {
        try
        {
            //android获取
            using (AndroidJavaClass myPlayerClass = new AndroidJavaClass(HallConfig.packageName))
            {
                // GetRawClass returns the native class reference, and zero means the class named
                // by HallConfig.packageName could not be resolved, so there is nothing to call.
                if (myPlayerClass.GetRawClass().ToInt32() == 0)
                    return false;

                userid = myPlayerClass.CallStatic<string>("GetUserid");
                pwd = myPlayerClass.CallStatic<string>("GetPwd");

                // Success needs only a non-empty userid; an empty or null pwd is still accepted.
                // Any exception thrown by the bridge is swallowed and the method returns false.
                if (userid != null && userid.Length > 0)
                    return true;
            }
        }
        catch (Exception e)
        {
        }
        return false;
    }

    #region 从数据文件本地获取
    /// <summary>
    /// Reads the list from the file at PubAccount and copies entry 0 into the ref parameters; the
    /// out-values are changed only when true is returned.
    /// </summary>
    public static bool GetUserInfoFromPubpath_Local(string PubAccount, ref AccountListInfo accountList, ref string userid, ref string pwd, ref string nick, ref int sp, ref int gameid)
    {
        //已登录的账号列表
        AccountListInfo accountlist = ReadeAccountList(PubAccount);

        if (accountlist == null)
            return false;

        if (accountlist.AccountList.Count < 1)
            return false;

        // The entry is rejected only when both userid and pwd are empty; an entry with just one of
        // them set still counts as a usable login.
        if (accountlist.AccountList[0].userid == string.Empty && accountlist.AccountList[0].pwd == string.Empty)
            return false;

        accountList = accountlist;
        userid = accountlist.AccountList[0].userid;
        pwd = accountlist.AccountList[0].pwd;
        nick = accountlist.AccountList[0].nick;
        sp = accountlist.AccountList[0].sp;
        gameid = accountlist.AccountList[0].gameid;
        return true;
    }
    #endregion
    #region 保存玩家登录方式
    /// <summary>
    /// With a null myinfo the list is written back unchanged. When Plugins.LoginSp is above zero,
    /// CurAccount is still updated but the list keeps its order and contents.
    /// </summary>
    public static bool SaveAccountList(string filepath, AccountListInfo list, MyInifo myinfo)
    {
        if (myinfo != null)
        {
            AccountInfo info = new AccountInfo();
            info.lasttime = (int)GameSDK.GetCurrTime();
            info.gameid = GameConfig.GameId;
            info.nick = myinfo.nick;
            info.pwd = myinfo.pwd;
            info.head = myinfo.head;
            info.uid = myinfo.uid;
            info.sp = myinfo.sp;
            info.userid = myinfo.userid;
            MessageLogic.CurAccount = info;

            if (Plugins.LoginSp <= 0)
            {
                // Keeps uids unique and most recent first: with list uids [5, 7, 9] and a login of
                // uid 7, index 1 is removed and the new info is inserted at 0, giving [7, 5, 9].
                // Only the first match is removed.
                for (int i = 0; i < list.AccountList.Count; i++)
                {
                    if (list.AccountList[i].uid == myinfo.uid)
                    {
                        list.AccountList.RemoveAt(i);
                        break;
                    }
                }
                list.AccountList.Insert(0, info);
            }
        }
        // The result of the file write is not checked, so true comes back regardless.
        string str = LitJson.JsonMapper.ToJson(list);
        FileSDK.WriteFilestr(filepath, str);

        return true;
    }
    #endregion
    #region 读取玩家登录信息
    /// <summary>
    /// Returns null when FileSDK yields no text or the JSON fails to parse; parse errors are only
    /// logged.
    /// </summary>
    public static AccountListInfo ReadeAccountList(string filepath)
    {
        string str = FileSDK.GetFileStr(filepath);
        if (str == null)
            return null;

        try
        {
            return LitJson.JsonMapper.ToObject<AccountListInfo>(str);
        }
        catch (Exception e)
        {
            Debug.Log("err=" + e.Message);
            return null;
        }
    }
    #endregion
}
/// <summary>
/// 登录信息存储
/// </summary>
public class AccountInfo
{
    public int coin = 0;//暂时不用
    /// <summary>
    /// 登录的账号
    /// </summary>
    public string userid = string.Empty;
    /// <summary>
    /// 登录的密码
    /// </summary>
    public string pwd = string.Empty;
    /// <summary>
    /// 昵称
    /// </summary>
    public string nick = string.Empty;
    /// <summary>
    /// 用户头像
    /// </summary>
    public string head = string.Empty;
    public int sp = 0;
    /// <summary>
    /// 登录的角色代号
    /// </summary>
    public int uid = 0;
    /// <summary>
    /// 登录的游戏id
    /// </summary>
    public int gameid = 0;
    /// <summary>
    /// 最后登录时间
    /// </summary>
    public int lasttime = 0;
}
/// <summary>
/// 曾经登录过的账户列表
/// </summary>
public class AccountListInfo
{
    public int AccountVer;
    /// <summary>
    /// 信息列表
    /// </summary>
    public List<AccountInfo> AccountList = new List<AccountInfo>();

    public AccountListInfo()
    {
    }

    /// <summary>
    /// Linear scan that returns the first entry with a matching uid, or null if there is none.
    /// </summary>
    public AccountInfo GetAccountInfoByUid(int uid) 
    {
        for (int i = 0; i < AccountList.Count; ++i)
        {
            if (AccountList[i].uid == uid) {
                return AccountList[i];
            }
        }

        return null;
    }
}
