/*
 * Sends form POSTs to GameConfig.URL_API/com/task and hands the parsed status and message back to
 * the caller. request adds the common identity fields and a chk MD5, then wraps the caller's arg
 * and callback in a WWWArg for GameWWW. response parses the JSON reply into ApiWWWCallbackRet, or
 * sets status 1 with a generic message, and then unwraps the WWWArg to invoke the callback.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public static class ApiWWW
{

    /// <summary>
    /// The caller's dictionary is modified in place. Dictionary.Add throws if it already holds any
    /// of the keys added below, such as "uid". Desk.Players[0] must exist.
    /// </summary>
    public static void request(string com, string task, Dictionary<string, string> dict, object arg, ApiWWWCallback callback)
    {
        string url = string.Format("{0}/{1}/{2}", GameConfig.URL_API, com, task);

        WWWForm form = new WWWForm();
        string getString = string.Empty;
        if (dict == null) {
            dict = new Dictionary<string, string>();
        }
        dict.Add("uid", Desk.Players[0].Uid.ToString());
        dict.Add("gid", GameConfig.GameId.ToString());
        dict.Add("pid", GameConfig.GameChannel);
        dict.Add("ver", GameConfig.GameChannelVer);
        dict.Add("mach", ((int)Application.platform).ToString());
        dict.Add("tnow", MessageLogic.Time_Server.ToString());
        // The checksum is the MD5 of com, task, mach, gid, pid and tnow joined with no separators;
        // uid and ver are sent but not covered. It has to be computed before "chk" is added so it
        // is not part of its own input.
        string chk = MessageData.PwdMd5(com+ task+dict["mach"] + dict["gid"] + dict["pid"] + dict["tnow"]);
        dict.Add("chk", chk);

        foreach (KeyValuePair<string, string> kv in dict)
        {
            form.AddField(kv.Key, kv.Value);
            // getString is built only for the log line below and begins with "&".
            getString += string.Format("&{0}={1}", kv.Key, kv.Value);
        }

        WWWArg argx = new WWWArg();
        argx.arg = arg;
        argx.callback = callback;

        Debug.Log("ApiWWW.request: " + url + "?" + getString);
        GameWWW.DownLoad(url, form, argx, response);
    }

    private static void response(WWW www, object arg)
    {
        ApiWWWCallbackRet ret = new ApiWWWCallbackRet();
        try
        {
            // A transport error or an empty body maps to status 1. A JSON reply lacking status or
            // msg leaves those fields at their defaults.
            if (www.error == null && www.text != string.Empty)
            {
                Debug.Log("ApiWWW.response: " + www.text);
                ret = JsonMapper.ToObject<ApiWWWCallbackRet>(www.text);
            }
            else
            {
                ret.status = 1;
                ret.msg = "未知错误";
            }
        }
        catch (System.Exception e)
        {
            ret.status = 1;
            ret.msg = "未知错误";
        }

        WWWArg argx = (WWWArg)arg;
        if (argx.callback != null)
        {
            ApiWWWCallback callback = (ApiWWWCallback)argx.callback;
            // The raw response text is passed along even when the status came from the failure
            // branch.
            if (callback != null) callback(ret.status, ret.msg, argx.arg, www.text);
        }
    }

    private static DownLoadCallback ff;
}

public class ApiWWWCallbackRet
{
    public int status;
    public string msg;
}
