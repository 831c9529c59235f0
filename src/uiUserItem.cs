/*
 * Shows one seat's avatar card, with nickname, shortened coin count, VIP badge or default icon,
 * head image and an optional car model. ShowUser plays the entry tween once per show cycle and
 * then calls SetUser to fill the card. Hide runs the tween in reverse to the seat's root and turns
 * the object off when it finishes. The card remembers its seat index so that late head downloads,
 * the hide target and clicks all refer to the player last set.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
/// <summary>
/// UI玩家用户信息显示
/// </summary>
public class uiUserItem : MonoBehaviour {

    [SerializeField]
    private UILabel lbNick;
    [SerializeField]
    private UILabel lbCoin;
    [SerializeField]
    private UITexture imgHead;
    [SerializeField]
    private TweenTransform twAni;
    [SerializeField]
    private Transform rootTrans;

    private bool haveShow = false;
    [SerializeField]
    private bool haveCar = false;

    /// <summary>
    /// Cached from the tween on the first ShowUser, because an animated Hide rewrites the tween's
    /// from and to.
    /// </summary>
    private Transform trFrom;
    private Transform trTo;
    /// <summary>
    /// One car object per MotoringID, created on first need and reused afterwards.
    /// </summary>
    private Dictionary<int, GameObject> carArr = new Dictionary<int, GameObject>();
    private int currPlayerIndex = -1;
    /// <summary>
    /// 设置用户信息
    /// </summary>
    /// <param name="playerIndex"></param>
    public void SetUser(int playerIndex) {
        currPlayerIndex = playerIndex;

        Player p = Desk.Players[playerIndex];
        lbNick.text = p.Nick;
        long tmpc = p.m_Coin0;
        // For example, 123456789 gives 1.2 followed by coinScale[8], 15000 gives 1.5 followed by
        // coinScale[4], and 9999 is shown as is.
        if (tmpc >= 100000000){
            lbCoin.text = (System.Math.Round(tmpc / 100000000.0f, 1)).ToString() + ConstString.coinScale[8];
        }
        else if(tmpc >= 10000){
            lbCoin.text = (System.Math.Round(tmpc / 10000.0f, 1)).ToString() + ConstString.coinScale[4];
        }
        else{
            lbCoin.text = tmpc.ToString();
        }

        UISprite spriteVip = imgHead.transform.Find("icoVip").GetComponent<UISprite>();
        UISprite spriteIco = imgHead.transform.Find("ico").GetComponent<UISprite>();

        //先显示默认头像
        if (p.VipInfo != null && p.VipInfo.VipLevel > 0)
        {
            spriteVip.gameObject.SetActive(true);
            spriteVip.transform.Find("vipLv").GetComponent<UILabel>().text = p.VipInfo.VipLevel.ToString();
            spriteIco.gameObject.SetActive(false);
        }
        else
        {
            spriteVip.gameObject.SetActive(false);
            spriteIco.gameObject.SetActive(true);
        }
        imgHead.mainTexture = ResHelper.Self.GetHeadImg(p.HeadImgName);
        if (p.Newhead != string.Empty){
            GameWWW.GetHeadImg(p.Newhead, p.m_Uid, cb_loadHead);
        }

        if (haveCar) {//显示车
            if (p.MotoringID > 0) {
                // Builds the car under rootTrans only once; after that, every cached car is hidden
                // and only this player's car is shown.
                if (!carArr.ContainsKey(p.MotoringID)) {
                    GameObject car = ResHelper.Self.GetCarObj(p.MotoringID);
                    carArr.Add(p.MotoringID, car);
                    ResHelper.Self.AddCarToUI(p.MotoringID, car, rootTrans,55, 55);
                }
                foreach (GameObject item in carArr.Values) {
                    if (item != null && item.activeSelf) {
                        item.SetActive(false);
                    }
                }
                if (carArr[p.MotoringID] != null) {
                    carArr[p.MotoringID].SetActive(true);
                }
            }
        }
    }

    private void cb_loadHead(int ret, Texture2D Tex, object uid){
        // A download started for a player who was shown earlier is ignored if the seat now belongs
        // to someone else.
        if (ret == 0 && (int)uid == Desk.Players[currPlayerIndex].m_Uid) {
            imgHead.mainTexture = Tex;
        }
    }

    public void ShowUser(int playerIndex) {
        gameObject.SetActive(true);
        // haveShow stays true until Hide, so repeated ShowUser calls only refresh the data and
        // don't replay the entry tween.
        if (!haveShow && twAni != null){
            if (trFrom == null) {
                trFrom = twAni.from;
            }
            if (trTo == null) {
                trTo = twAni.to;
            }

            // Clears any pending hide callback from an exit animation, which would otherwise turn
            // off the card that is being shown.
            twAni.onFinished.Clear();
            twAni.ResetToBeginning();
            twAni.PlayForward();
            twAni.from = trFrom;
            twAni.to = trTo;
            twAni.delay = 0.5f;
            haveShow = true;
        }

        SetUser(playerIndex);
    }

    public void Hide(bool ani) {
        if (ani){
            twAni.ResetToBeginning();
            // Goes from the shown position to this seat's root in uiUserinfo.transAniRoot, then
            // deactivates the card through the finish callback.
            twAni.from = trTo;
            twAni.to = uiUserinfo.Self.transAniRoot[currPlayerIndex];
            twAni.delay = 0;
            twAni.PlayForward();
            twAni.onFinished.Clear();
            twAni.AddOnFinished(new EventDelegate(hide));
        }
        else{
            hide();
        }
        haveShow = false;
    }

    private void hide() {
        gameObject.SetActive(false);
    }

    public void sm_userClick(){
        uiUserinfo.Self.ShowUserFrm(currPlayerIndex);
    }
}
