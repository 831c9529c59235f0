using System;
using System.Collections;
using System.IO;
using UnityEngine;
using LitJson;

/// <summary>
/// The client's web requests. They run as coroutines on a hidden object of their own, so they can be
/// started from anywhere. The addresses come from GameConfig.URL_Web.
/// </summary>
public static class GameWWW
{
    private class Host : MonoBehaviour
    {
    }

    private static Host host;

    private static MonoBehaviour Mono
    {
        get
        {
            if (host == null)
            {
                GameObject go = new GameObject("GameWWW");
                UnityEngine.Object.DontDestroyOnLoad(go);
                host = go.AddComponent<Host>();
            }
            return host;
        }
    }

    /// <summary>
    /// POST form to url (GET when form is null); callback gets the finished WWW, errors included.
    /// </summary>
    public static void DownLoad(string url, WWWForm form, object arg, DownLoadCallback callback)
    {
        Mono.StartCoroutine(IEDownLoad(url, form, arg, callback));
    }

    private static IEnumerator IEDownLoad(string url, WWWForm form, object arg, DownLoadCallback callback)
    {
        UnityEngine.WWW www = form == null ? new UnityEngine.WWW(url) : new UnityEngine.WWW(url, form);
        yield return www;
        if (callback != null)
        {
            callback(www, arg);
        }
    }

    public static IEnumerator WWW(string url, WWWForm form, int tryTimes, float timeOut, float delayTime, WWWCallback callback, object arg)
    {
        return WWW(new string[] { url }, form, tryTimes, timeOut, delayTime, callback, arg);
    }

    /// <summary>
    /// Waits delayTime, then tries the urls in turn, up to tryTimes fetches, each given up after
    /// timeOut seconds. result 0 when one answered without error; www is the last fetch (null if none).
    /// </summary>
    public static IEnumerator WWW(string[] urls, WWWForm form, int tryTimes, float timeOut, float delayTime, WWWCallback callback, object arg)
    {
        float btime = Time.time;
        if (delayTime > 0)
        {
            yield return new WaitForSeconds(delayTime);
        }
        UnityEngine.WWW www = null;
        int result = 1;
        for (int i = 0; urls != null && urls.Length > 0 && i < tryTimes && result != 0; i++)
        {
            www = form == null ? new UnityEngine.WWW(urls[i % urls.Length]) : new UnityEngine.WWW(urls[i % urls.Length], form);
            DateTime start = DateTime.Now;
            while (!www.isDone && (DateTime.Now - start).TotalSeconds < timeOut)
            {
                yield return null;
            }
            if (www.isDone && www.error == null)
            {
                result = 0;
            }
        }
        if (callback != null)
        {
            callback(result, btime, Time.time, delayTime, www, arg);
        }
    }

    /// <summary>
    /// An image kept under localPath: read from there when present (callback too), else downloaded
    /// from url, saved there and handed to callback; null is returned until it is there.
    /// </summary>
    public static Texture2D GetTexture(string localPath, string url, object arg, LoadImgCallback callback)
    {
        if (File.Exists(localPath))
        {
            Texture2D tex = new Texture2D(2, 2);
            if (tex.LoadImage(File.ReadAllBytes(localPath)))
            {
                if (callback != null)
                {
                    callback(0, tex, arg);
                }
                return tex;
            }
        }
        Mono.StartCoroutine(IEGetTexture(localPath, url, arg, callback));
        return null;
    }

    private static IEnumerator IEGetTexture(string localPath, string url, object arg, LoadImgCallback callback)
    {
        UnityEngine.WWW www = new UnityEngine.WWW(url);
        yield return www;
        Texture2D tex = null;
        if (www.error == null && www.bytes.Length > 0)
        {
            tex = www.texture;
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(localPath));
                File.WriteAllBytes(localPath, www.bytes);
            }
            catch (Exception e)
            {
                Debug.Log("GameWWW.GetTexture: " + localPath + " " + e.Message);
            }
        }
        if (callback != null)
        {
            callback(tex != null ? 0 : 1, tex, arg);
        }
    }

    /// <summary>
    /// The uploaded head image newhead; callback gets the uid as its arg.
    /// </summary>
    public static void GetHeadImg(string newhead, int uid, LoadImgCallback callback)
    {
        GetTexture(GameConfig.ImgDataPath + "head_" + newhead, GameConfig.URL_Web + "head/" + newhead, uid, callback);
    }

    /// <summary>
    /// The icon of a coin type (a ConstString.CoinName index).
    /// </summary>
    public static Texture GetCoinTexture(int coinType)
    {
        return Resources.Load("Icon/coin" + coinType) as Texture;
    }

    /// <summary>
    /// Tells the server the new state of a task (0 not done, 1 done, 2 prize taken) and keeps it on
    /// the local player when accepted.
    /// </summary>
    public static void SetTaskInfo(int uid, string pwdMd5, int sp, int taskid, int taskstate, object arg, SetTaskCallback callback)
    {
        WWWForm form = Form(uid, pwdMd5, sp);
        form.AddField("taskid", taskid);
        form.AddField("taskstate", taskstate);
        Mono.StartCoroutine(Post("task", form, delegate (int result, string desc, JsonData data)
        {
            if (result == 0 && Desk.Players[0].Uid == uid)
            {
                Desk.Players[0].Task.States[taskid] = taskstate;
            }
            if (callback != null)
            {
                callback(result, desc, taskid, taskstate);
            }
        }));
    }

    /// <summary>
    /// Asks for a prize of prizetype (PrizeType) for daynum (login day, VIP level or win streak). The
    /// login prize's answer carries the gift packs (given or not), kept as UIManage.LibaoVal.
    /// </summary>
    public static void GetPrize(int uid, string pwdMd5, int sp, int prizetype, int daynum, object tag, GetPrizeCallback callback)
    {
        WWWForm form = Form(uid, pwdMd5, sp);
        form.AddField("prizetype", prizetype);
        form.AddField("daynum", daynum);
        Mono.StartCoroutine(Post("userprize", form, delegate (int result, string desc, JsonData data)
        {
            if (prizetype == (int)PrizeType.pLogin && data != null)
            {
                UIManage.Self.LibaoVal = JsonMapper.ToObject<Json_GetPrize_LoginPrize>(data.ToJson());
            }
            if (callback != null)
            {
                callback(result, desc, prizetype, daynum);
            }
        }));
    }

    /// <summary>
    /// Uploads image as the player's head; the server names the file, which becomes Newhead.
    /// </summary>
    public static void UpLoadHead(int uid, string pwdMd5, Texture2D image, UpLoadHeadCallback callback)
    {
        WWWForm form = Form(uid, pwdMd5, 0);
        form.AddField("img", Convert.ToBase64String(image.EncodeToPNG()));
        Mono.StartCoroutine(Post("head/upload", form, delegate (int result, string desc, JsonData data)
        {
            string filename = string.Empty;
            if (result == 0)
            {
                filename = (string)data["filename"];
                if (Desk.Players[0].Uid == uid)
                {
                    Desk.Players[0].Newhead = filename;
                }
            }
            if (callback != null)
            {
                callback(result, desc, filename);
            }
        }));
    }

    public static WWWForm Form(int uid, string pwdMd5, int sp)
    {
        WWWForm form = new WWWForm();
        form.AddField("uid", uid);
        form.AddField("pwd", pwdMd5);
        form.AddField("sp", sp);
        return form;
    }

    /// <summary>
    /// POSTs form to URL_Web + path and hands the reply {result, resultdesc, ...} to done; a failed
    /// request or a bad reply gives result 1.
    /// </summary>
    public static IEnumerator Post(string path, WWWForm form, Action<int, string, JsonData> done)
    {
        UnityEngine.WWW www = new UnityEngine.WWW(GameConfig.URL_Web + path, form);
        yield return www;
        int result = 1;
        string desc = "网络连接失败";
        JsonData data = null;
        try
        {
            if (www.error == null)
            {
                data = JsonMapper.ToObject(www.text);
                string text = (string)data["resultdesc"];
                result = (int)data["result"];
                desc = text;
            }
        }
        catch (Exception e)
        {
            Debug.Log("GameWWW.Post: " + path + " " + e.Message);
        }
        done(result, desc, data);
    }
}
