/*
 * Coordinates the per-seat game table display: avatar cards, multiplier labels, the chosen-suit
 * animation and labels, floating score popups, voice indicators, and the shared profile panel.
 * Every array is indexed by seat, from 0 to HallConfig.DESK_MAXNUM - 1, and each one must be at
 * least that long. The first instance in Awake becomes the static Self, which uiUserItem uses for
 * its hide target and to open userFrm. Init clears the per-round markers and hides all cards; the
 * Re* methods redraw the final state without animation after a reconnect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class uiUserinfo : MonoBehaviour {
    private static uiUserinfo self = null;
    public static uiUserinfo Self{//获取本类对象
        get { return self; }
    }
    [SerializeField]
    private uiUserItem[] userArr;//用户头像
    [SerializeField]
    private Transform[] userPiaofen;
    [SerializeField]
    private UILabel[] jiabeiArr;//加倍标识
    [SerializeField]
    private UILabel[] dingQueArr;//定缺标识
    [SerializeField]
    private TweenTransform[] queTAni;//定缺动画
    [SerializeField]
    private Majiang[] quePai;
    [SerializeField]
    private UILabel[] jiabeiEff;
    [SerializeField]
    private TweenTransform[] twJiabei;//加倍播放动画
    [SerializeField]
    private uiUserfrm userFrm;
    /// <summary>
    /// The hide target for each seat's card tween, read by uiUserItem.Hide.
    /// </summary>
    public Transform[] transAniRoot;
    [SerializeField]
    private GameObject[] labas;

    /// <summary>
    /// Init already hides every card, so the following Hide call repeats that step.
    /// </summary>
    void Awake() {
        if (self != null)
        {
        }
        else
        {
            self = this;
        }
        Init();
        Hide();
    }

    public void ShowUserInfo(byte playerIdx){
        userArr[playerIdx].ShowUser(playerIdx);
        labas[playerIdx].SetActive(false);
    }

    /// <summary>
    /// 断线重连，用户头像要重新加载
    /// </summary>
    public void Reconnect(){
        // Every seat's card is shown and refilled from Desk.Players, which also restarts head
        // image loading.
        for (int i = 0; i < HallConfig.DESK_MAXNUM; i++){
            userArr[i].ShowUser(i);
        }
    }

    /// <summary>
    /// 初始化每一局需要清理的控件
    /// </summary>
    public void Init(){
        foreach (UILabel lb in jiabeiArr){//隐藏加倍
            lb.gameObject.SetActive(false);
        }
        foreach (UILabel lb in dingQueArr){//隐藏定缺
            lb.gameObject.SetActive(false);
        }
        foreach (TweenTransform lb in queTAni){//隐藏定缺动画
            lb.gameObject.SetActive(false);
        }
        foreach (TweenTransform tw in twJiabei){//隐藏加倍动画
            tw.gameObject.SetActive(false);
        }
        foreach (uiUserItem item in userArr){//隐藏用户头像
            item.Hide(false);
        }
        foreach (GameObject item in labas){//隐藏声音提示
            item.SetActive(false);
        }
    }

    /// <summary>
    /// 显示加倍倍数
    /// </summary>
    /// <param name="bei"></param>
    public void ShowUserBei(int[] bei){
        StartCoroutine(playJiabeiAni(bei));
    }

    /// <summary>
    /// 播加倍动画
    /// </summary>
    /// <param name="bei"></param>
    /// <returns></returns>
    private IEnumerator playJiabeiAni(int[] bei) {
        // Runs straight away with no animation step, so ShowUserBei behaves the same as
        // ReShowUserBei.
        ReShowUserBei(bei);
        yield break;
    }

    /// <summary>
    /// 重新加载时显示加倍倍数
    /// </summary>
    /// <param name="bei"></param>
    public void ReShowUserBei(int[] bei){
        for (int i = 0; i < HallConfig.DESK_MAXNUM; i++){
            jiabeiArr[i].text = bei[i] + GameString.cnString.Sf_bei;
            // A label appears only for a multiplier above 1: 2 shows "2" followed by Sf_bei, and 1
            // is hidden.
            jiabeiArr[i].gameObject.SetActive(bei[i] > 1);
        }
    }

    public void ShowUserQue(byte[] arr){
        StartCoroutine(showQueani(arr));
    }

    /// <summary>
    /// For each seat, plays the tween forward with a tile set from arr[i] (2, 3, or anything else),
    /// holds it for 2 seconds, reverses for 0.3 seconds, then swaps it for the text label. Values 2
    /// and 3 map to Que_tiao and Que_wan; anything else maps to Que_tong.
    /// </summary>
    private IEnumerator showQueani(byte[] arr) {
        string ret = string.Empty;
        for (int i = 0; i < HallConfig.DESK_MAXNUM; i++){
            queTAni[i].gameObject.SetActive(true);
            if (arr[i] == 2){
                quePai[i].PaiVal = 10;
            }
            else if (arr[i] == 3){
                quePai[i].PaiVal = 21;
            }
            else{
                quePai[i].PaiVal = 32;
            }
            queTAni[i].PlayForward();
        }
        yield return new WaitForSeconds(2f);

        for (int i = 0; i < HallConfig.DESK_MAXNUM; i++){
            queTAni[i].PlayReverse();
        }
        yield return new WaitForSeconds(0.3f);
        
        for (int i = 0; i < HallConfig.DESK_MAXNUM; i++){
            queTAni[i].gameObject.SetActive(false);
            if (arr[i] == 2){
                ret = GameString.cnString.Que_tiao;
            }
            else if (arr[i] == 3){
                ret = GameString.cnString.Que_wan;
            }
            else{
                ret = GameString.cnString.Que_tong;
            }
            dingQueArr[i].text = ret;
            dingQueArr[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The same mapping as the end of showQueani, applied at once with the tween hidden.
    /// </summary>
    public void ReShowDingque(byte[] arr){
        string ret = string.Empty;
        for (int i = 0; i < HallConfig.DESK_MAXNUM; i++){
            queTAni[i].gameObject.SetActive(false);
            if (arr[i] == 2){
                ret = GameString.cnString.Que_tiao;
            }
            else if (arr[i] == 3){
                ret = GameString.cnString.Que_wan;
            }
            else{
                ret = GameString.cnString.Que_tong;
            }
            dingQueArr[i].text = ret;
            dingQueArr[i].gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// 显示用户
    /// </summary>
    /// <param name="playerIdx">用户索引值</param>
    public void SetUserInfo(byte playerIdx){
        userArr[playerIdx].SetUser(playerIdx);
    }

    /// <summary>
    /// 显示个人信息窗口
    /// </summary>
    /// <param name="pindex"></param>
    public void ShowUserFrm(int pindex){
        userFrm.ShowPlayer(pindex);
    }


    /// <summary>
    /// 隐藏所有玩家信息
    /// </summary>
    public void Hide(){
        foreach (uiUserItem item in userArr){
            item.Hide(false);
        }
    }
    /// <summary>
    /// 隐藏玩家信息
    /// </summary>
    /// <param name="playerIdx"></param>
    public void HideUser(byte playerIdx){
        userArr[playerIdx].Hide(true);
    }
    public void HideUser(byte playerIdx, bool isAni){
        userArr[playerIdx].Hide(isAni);
    }
    
    /// <summary>
    /// 显示积分变换飘分
    /// </summary>
    /// <param name="playerIndex">自已索引值</param>
    /// <param name="oper">当前动作</param>
    public void ShowGangfen(byte playerIndex, PaiOper oper, byte gangbei){
        // Only the three kong operations produce popups. The low nibble of gangbei is the
        // multiplier; for OPER_MGANG the high nibble is the paying site id. Site 5 means every
        // other seat pays.
        if (oper == PaiOper.OPER_AGANG || oper == PaiOper.OPER_BGANG|| oper == PaiOper.OPER_MGANG) {//暗杠、明杠、补杠
            byte gBei = (byte)(gangbei & 0x0F);//明杠、暗杠倍数
            DeskData dd = GameRun.Self.currDeskData;
            if (gBei > 0){
                long coin5 = 0;//此次明、暗杠上限
                long allcoin5 = 0;//当前玩家赢的总数
                byte passiveSiteId = 0;
                // Example: DeskDijin 100 and gangbei 0x32 on OPER_MGANG give gBei 2 and coin5 200.
                // The seat at site 3 shows -200 and the kong player shows +200.
                coin5 = dd.DeskDijin * gBei;
                if (oper == PaiOper.OPER_MGANG) {//明杠时计算
                    passiveSiteId = (byte)(gangbei >> 4);
                }
                else{
                    passiveSiteId = 5;
                }
                if(passiveSiteId == 5){//三方付
                    for (int i = 0; i < HallConfig.DESK_MAXNUM; i++){
                        // Seats that have already won (HaveHupai) are skipped. For example, two
                        // remaining payers at 200 each give the kong player +400.
                        if (i != playerIndex && !dd.HaveHupai[i]) {
                            ShowPiaoFen(i, -1 * coin5);
                            allcoin5 += coin5;
                        } 
                    }
                    ShowPiaoFen(playerIndex, allcoin5);
                }
                else{//单方付
                    byte index = Desk.GetPlayerIndexBySiteId(passiveSiteId);
                    ShowPiaoFen(index, -1 * coin5);
                    ShowPiaoFen(playerIndex, coin5);
                }
            }
        }
    }

    public void ShowYuYin(int site){
        StartCoroutine(showyuyin(site));
    }

    private IEnumerator showyuyin(int site) {
        labas[site].SetActive(true);
        // Each call hides its label after 3 seconds, even if a later call for the same seat
        // started after it.
        yield return new WaitForSeconds(3f);
        labas[site].SetActive(false);
    }
    /// <summary>
    /// 显示飘分特效
    /// </summary>
    /// <param name="playerIndex">用户ID</param>
    public void ShowPiaoFen(int playerIndex, long fen){
        string huxing = string.Empty;
        ShowPiaoFen(playerIndex, huxing, fen);
    }
    public void ShowPiaoFen(int playerIndex, string huxing, long fen){
        uiFenItem.Show(userPiaofen[playerIndex], huxing, fen);
    }


    //清除飘份
    public void Clear_PiaoFen(){
        try
        {
            for (int i = 0; i < userPiaofen.Length; i++)
            {
                for (int j = 0; j < userPiaofen[i].childCount; j++)
                {
                    // Destroy is deferred to the end of the frame, so childCount stays fixed and
                    // the index loop reaches every child.
                    Destroy(userPiaofen[i].GetChild(j).gameObject);
                }
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message);
        }
    }
}
