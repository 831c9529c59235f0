/*
 * Controls the in-game function menu. It slides transOther between hidePos and showPos with a
 * tween, and isHideState makes each direction start only once. It also shows the desk's base stake
 * (DeskDijin), keeps a clock label current and handles leaving the game. Screenshot and share
 * captures go through the Android plugin class named by HallConfig.packageName. Start sets Self
 * only when no instance has claimed it yet.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class uiBtnFunction : MonoBehaviour
{
    [SerializeField]
    GameObject transOther;
    /// <summary>
    /// Starts false, so the Hide called from Init really tweens the menu to hidePos.
    /// </summary>
    bool isHideState = false;
    private static uiBtnFunction self = null;
    public static uiBtnFunction Self
    {
        get{ return self; }
    }
    /// <summary>
    /// Set while a capture is in progress, so a second tap leaves the Screenshot coroutine at once.
    /// </summary>
    bool isOnclick = false;
    string shotName = string.Empty;
    [SerializeField]
    UILabel txtAni;
    [SerializeField]
    UILabel txtCurrShow;
    [SerializeField]
    Transform transEnd;
    [SerializeField]
    UILabel timelb;
    /// <summary>
    /// Starts above 5, so the clock is filled on the first frame.
    /// </summary>
    float timetick = 5f;
    bool haveInitStr = false;

    [SerializeField]
    Vector3 hidePos = Vector3.zero;
    [SerializeField]
    Vector3 showPos = Vector3.zero;
    float ani_time = 0.2f;
    // Use this for initialization
    void Start()
    {
        if (self == null)
            self = this;
        Init();
    }

    public void Init()
    {
        txtAni.gameObject.SetActive(false);
        txtCurrShow.gameObject.SetActive(false);
        Hide();
    }

    /// <summary>
    /// Shows the stake at full size at once, without the scale-in animation.
    /// </summary>
    public void ReShow()
    {
        Init();
        txtCurrShow.text = GameRun.Self.currDeskData.DeskDijin.ToString();
        txtCurrShow.gameObject.SetActive(true);
        txtCurrShow.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    /// <summary>
    /// Sets the text but keeps the label hidden until playani reveals it.
    /// </summary>
    public void ShowDijin()
    {
        txtCurrShow.text = GameRun.Self.currDeskData.DeskDijin.ToString();
        txtCurrShow.gameObject.SetActive(false);
    }

    public void ShowDijinAni()
    {
        StartCoroutine(playani());
    }

    /// <summary>
    /// After 0.1 s, the stake label grows from 0.01 to full scale over 0.3 s.
    /// </summary>
    IEnumerator playani()
    {

        yield return new WaitForSeconds(0.1f);
        txtAni.gameObject.SetActive(false);
        txtCurrShow.text = GameRun.Self.currDeskData.DeskDijin.ToString();
        txtCurrShow.gameObject.SetActive(true);
        txtCurrShow.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        TweenScale.Begin(txtCurrShow.gameObject, 0.3f, new Vector3(1f, 1f, 1f));

    }


    public void Hide()
    {
        // Does nothing when the menu is already hidden, so repeated calls do not restart the
        // tween.
        if (!isHideState)
        {
            TweenPosition.Begin(transOther, ani_time, hidePos);
            isHideState = true;
        }
    }

    public void Show()
    {
        if (isHideState)
        {
            TweenPosition.Begin(transOther, ani_time, showPos);
            isHideState = false;
        }
    }

    public void sm_btnFun_click()
    {
        if (isHideState)
        {
            Show();
        }
        else
        {
            Hide();
        }
    }

    /// <summary>
    /// While a game is running, the player is only shown a tip and stays at the desk. Otherwise the
    /// menu hides and the player leaves.
    /// </summary>
    public void sm_btnBack_click()
    {
        if (MessageLogic.IsInGameing)
        {
            UIManage.Self.GetFrm<UIFrmGirlTips>().Show(2, ConstString.Constring.strNoLeave,1);
            
            Hide();
            
        }
        else
        {
            Hide();
            if (Desk.Players[0].State == (int)PlayerState.psNormal)
            {
                UIManage.Self.LeaveGame();
            }
            else if (Desk.Players[0].State != 20)
            {
                UIManage.Self.LeaveGame();
            }
            else
            {
                GameMsg.Self.SendMsg_4_1(false);
                UIManage.Self.LeaveGame();
            }
            
        }
    }

    void Update()
    {         
        timetick += Time.deltaTime;
        if (timetick > 5f)
        {
            // Shows the local time as hours and minutes in 24-hour form, for example 09:05.
            timelb.text = System.DateTime.Now.ToString("HH:mm");
        }


    }
    public void sm_kchong_click()
    {
        // Opens the payment form for the local player with the first room in the list.
        UIManage.Self.GetFrm<UIFrmPayOne>().Show(Desk.Players[0], 3, Room.RoomList[0]);

    }

    public void sm_pic_click()
    {
        StartCoroutine( Screenshot(false));
    }
    public void sm_share_click()
    {
        StartCoroutine(Screenshot(true));
    }
    IEnumerator pcScreenshot(bool isshare)
    {
        Application.CaptureScreenshot(DateTime.Now.ToString("tmp"));
        yield return new WaitForEndOfFrame();
        Debug.LogError(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures));
    }

    public void sm_zhanji_click()
    {
        uiSuanfen.Self.ShowSuanfen(true);
    }

    public void sm_duanyu()
    { 
       
    }

    /// <summary>
    /// Returns null when the plugin class is not found (raw class pointer 0) or the Java call
    /// throws. Otherwise the string is split on '|', so "a|b" gives two entries.
    /// </summary>
    string[] getShareString()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(HallConfig.packageName))
        {
            if (jc.GetRawClass().ToInt32() == 0) return null;
            try
            {
                string allstr = jc.CallStatic<string>("getShareString");
                return allstr.Split('|');
            }
            catch (Exception) { }
        }
        return null;
    }

    IEnumerator Screenshot(bool isshare)
    {

        if (isOnclick)
            yield break;
        // Hides the menu so it is not captured, and keeps its earlier visibility to restore
        // afterwards.
        bool tmpvis = transOther.activeSelf;
        transOther.SetActive(false);
        isOnclick = true;
        shotName = GameConfig.GameName + ".png";
        // The name is fixed, so the last capture's file goes first and the poll waits for this one.
        System.IO.File.Delete(Application.persistentDataPath + "/" + shotName);
        // A capture is written at the end of the frame, which is why the coroutine waits for end
        // of frame and then polls for the file.
        Application.CaptureScreenshot(shotName);
        yield return new WaitForEndOfFrame();
        // btime is truncated to whole seconds. For example, starting at Time.time 10.7 gives btime
        // 10, so the loop gives up after Time.time 12, about 1.3 s later.
        int btime = (int)Time.time;
        while (!System.IO.File.Exists(Application.persistentDataPath + "/" + shotName))
        {
            if ((Time.time - btime) > 2)
            {
                isOnclick = false;
                transOther.SetActive(tmpvis);
                yield break;
            }
            yield return new WaitForSeconds(0.1f);
        }
        isOnclick = false;
        transOther.SetActive(tmpvis);
        // isshare chooses the plugin's CaptureScreenshot method, otherwise printScreen. Both
        // receive the full file path, and any exception is swallowed.
        using (AndroidJavaClass jc = new AndroidJavaClass(HallConfig.packageName))
        {
            if (jc.GetRawClass().ToInt32() == 0) yield break;
            try
            {
                if (isshare)
                    jc.CallStatic("CaptureScreenshot", (Application.persistentDataPath + "/" + shotName));
               else
                    jc.CallStatic("printScreen", (Application.persistentDataPath + "/" + shotName));
            }
            catch (Exception) { }
        }
    }

}
