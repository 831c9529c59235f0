using System.Collections;
using UnityEngine;
using LitJson;

/// <summary>
/// Account edits on the web server.
/// </summary>
public static class Regest
{
    /// <summary>
    /// Sends an edit of the player's account (edittype 1 password, 2 nick, 3 head, 4 sign text) and
    /// keeps the new value on the local player when the server accepts it (a password also for the
    /// next login).
    /// </summary>
    public static IEnumerator EditUinfo(int edittype, int uid, int sp, string pwdMd5, string editval, EditUinfoCallback callback)
    {
        WWWForm form = GameWWW.Form(uid, pwdMd5, sp);
        form.AddField("edittype", edittype);
        form.AddField("editval", editval);
        int ret = 1;
        string desc = string.Empty;
        yield return GameWWW.Post("useredit", form, delegate (int result, string resultdesc, JsonData data)
        {
            ret = result;
            desc = resultdesc;
        });
        Player p = Desk.Players[0];
        if (ret == 0 && p.Uid == uid)
        {
            switch (edittype)
            {
                case 1:
                    p.pwdMd5 = MessageData.PwdMd5(editval);
                    MessageLogic.ChangeLoginPwd(editval);
                    break;
                case 2: p.Nick = editval; break;
                case 3:
                    p.HeadImgName = editval;
                    p.Newhead = string.Empty;
                    break;
                case 4: p.Autograph = editval; break;
            }
        }
        if (callback != null)
        {
            callback(ret, uid, edittype, editval, desc);
        }
    }
}
