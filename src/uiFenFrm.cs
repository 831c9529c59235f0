/*
 * Shows the end-of-hand scoring panel. Awake collects the tile views, hides the panel and disables
 * its tween. Show opens the panel with the tween and, given a result, runs playAni on UIManage.
 * playAni lays out the tiles and lists the fan items one by one. It then shows the extra labels
 * and the score, waits 7 s, reports the end of scoring and closes. Hide plays the tween backwards
 * and deactivates the panel when it finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class uiFenFrm : MonoBehaviour
{
    GameObject objSelf;
    TweenTransform twAni;
    [SerializeField]
    private UILabel Jibenfanshu0; //基本番数可见
    [SerializeField]
    private UILabel Jibenfanshu1; //基本番数不可见
    [SerializeField]
    private UILabel Jibenfanshu2;
    [SerializeField]
    UILabel txtDijin;
    [SerializeField]
    UILabel txtHuName;
    [SerializeField]
    uiSfItem[] itemArr;
    [SerializeField]
    GameObject btnClose;
    [SerializeField]
    GameObject btnShared;
    [SerializeField]
    UILabel[] baopai = new UILabel[6];
    [SerializeField]
    Transform transChipg;
    [SerializeField]
    Transform transBuhua;
    [SerializeField]
    Transform transHands;

    Coroutine aniCoroutine;
    List<Transform> aniItems = new List<Transform>();
    List<UILabel> anilb0 = new List<UILabel>();
    List<UILabel> anilb1 = new List<UILabel>();

    List<Majiang> handspai = new List<Majiang>();
    List<Majiang> chipgpai = new List<Majiang>();
    List<Majiang> buhpai = new List<Majiang>();

    void Awake()
    {
        Jibenfanshu0.gameObject.SetActive(false);
        Jibenfanshu1.gameObject.SetActive(false);
        Jibenfanshu2.gameObject.SetActive(false);
        objSelf = gameObject;
        twAni = GetComponent<TweenTransform>();
        twAni.enabled = false;
        int chidlCount = transBuhua.childCount;
        for (int i = 0; i < chidlCount; i++)
        {
            // Tiles are found by child name, so children must be named "0" up to count-1. A
            // missing name makes Find return null and the GetComponent call throw.
            buhpai.Add(transBuhua.Find(i.ToString()).GetComponent<Majiang>());
        }
        chidlCount = transChipg.childCount;
        for (int i = 0; i < chidlCount; i++)
        {
            chipgpai.Add(transChipg.Find(i.ToString()).GetComponent<Majiang>());
        }
        chidlCount = transHands.childCount;
        for (int i = 0; i < chidlCount; i++)
        {
            handspai.Add(transHands.Find(i.ToString()).GetComponent<Majiang>());
        }

        objSelf.SetActive(false);
    }

    public void Hide()
    {
        twAni.PlayReverse();
        // The hide callback is cleared and re-added so that it is the only one. Show clears it
        // too, so a pending hide cannot close a panel that was just reopened.
        twAni.onFinished.Clear();
        twAni.onFinished.Add(new EventDelegate(hide));
    }

    void hide()
    {
        objSelf.SetActive(false);
    }

    /// <summary>
    /// 显示算分
    /// </summary>
    public void Show(SuanfenRet ret)
    {
        objSelf.SetActive(true);
        if (ret != null)
        {
            txtDijin.text = GameRun.Self.currDeskData.DeskDijin.ToString();
            for (int i = 0; i < itemArr.Length; i++)
            {
                // Each scoring item gets its own index and reads its share of the result itself.
                itemArr[i].Init(ret, i);
            }
        }

        twAni.ResetToBeginning();
        twAni.enabled = true;
        twAni.onFinished.Clear();
        twAni.PlayForward();

        if (ret != null)
        {
            btnClose.SetActive(false);
            btnShared.SetActive(false);
            // Runs on UIManage's coroutine host, which keeps it going when this panel is
            // deactivated. That is why the end checks activeSelf before closing again. A new
            // result stops the last one's run, so only its own closes the panel.
            if (aniCoroutine != null)
            {
                UIManage.Self.StopCoroutine(aniCoroutine);
            }
            aniCoroutine = UIManage.Self.StartCoroutine(playAni(ret));
        }
        else
        {
            btnShared.SetActive(false);
            btnClose.SetActive(true);
        }

    }

    IEnumerator playAni(SuanfenRet ret)
    {
        Jibenfanshu0.gameObject.SetActive(false);
        Jibenfanshu1.gameObject.SetActive(false);
        Jibenfanshu2.gameObject.SetActive(false);
        for (int i = 0; i < 6; i++)
        {
            baopai[i].gameObject.SetActive(false);
        }

        List<byte> laizi = GameRun.Self.currDeskData.LaiziArr;
        List<byte> gang = GameRun.Self.currDeskData.GangArr;

        // The result arrays are read by slot and must be at least as long as each tile list. A
        // value of 0 hides the slot.
        for (int i = 0,k = handspai.Count; i < k; i++)
        {
            if (ret.hands[i] > 0)
            {
                handspai[i].gameObject.SetActive(true);
                handspai[i].PaiVal = ret.hands[i];
                handspai[i].SetLaizi(laizi, gang);
            }
            else
            {
                handspai[i].gameObject.SetActive(false);
            }
        }

        for (int i = 0,k = chipgpai.Count; i < k; i++)
        {
            if (ret.cpg[i] > 0)
            {
                // A value of 100 sets TurnRound on the slot without setting a tile value.
                if (ret.cpg[i] == 100)
                {
                    chipgpai[i].gameObject.SetActive(true);
                    chipgpai[i].TurnRound = true;
                }
                else
                {
                    chipgpai[i].gameObject.SetActive(true);
                    chipgpai[i].PaiVal = ret.cpg[i];
                    chipgpai[i].SetLaizi(laizi, gang);
                    chipgpai[i].TurnRound = false;
                }
            }
            else
            {
                chipgpai[i].gameObject.SetActive(false);
            }
        }

        for (int i = 0,k = buhpai.Count; i < k; i++)
        {
            if (ret.buhua[i] > 0)
            {
                buhpai[i].gameObject.SetActive(true);
                buhpai[i].PaiVal = ret.buhua[i];
                buhpai[i].SetLaizi(laizi,gang);
            }
            else
            {
                buhpai[i].gameObject.SetActive(false);
            }
        }   

        float anitime = 0.2f;
        
        
        yield return new WaitForSeconds(0.5f);
        int winIdx = ret.WinnerIndex; //胡牌者
        // Items appear 0.5 s apart after a 0.5 s lead. For example, 4 items take 2.5 s before the
        // extra labels appear.
        for (int i = 0; i < ret.itemArr.Count; i++)
        {
            
            {
               //@ 胡牌人没有牌型要显示---低级
                if (ret.itemArr[i].name == GameString.cnString.HTY_4GUI1)//四归一
                {
                    itemArr[0].ShowItem(ret.itemArr[i].name, string.Empty, i,true); //基本番数可见
                }
                else if (ret.itemArr[i].name == GameString.cnString.HTY_19KE)//地牌
                {
                    itemArr[0].ShowItem(ret.itemArr[i].name, string.Empty, i , true);//基本番数可见
                }
                else
                {                
                    itemArr[0].ShowItem(ret.itemArr[i].name, ret.itemArr[i].fan + GameString.cnString.Sf_fan, i, true);//基本番数可见
                }
            }
            yield return new WaitForSeconds(0.5f);
        }

        //显示暴牌
        baopai[2].gameObject.SetActive(true);
        baopai[3].gameObject.SetActive(true);
        baopai[2].text = ret.ani0[1];
        baopai[3].text = ret.ani1[1];
        yield return new WaitForSeconds(0.05f);
        baopai[4].gameObject.SetActive(true);
        baopai[5].gameObject.SetActive(true);
        baopai[4].text = ret.ani0[2];
        baopai[5].text = ret.ani1[2];

        // ShowDafei is called once for each flagged seat.
        for (int i = 0; i < HallConfig.DESK_MAXNUM; i++)
        {
            if (ret.isdafei[i])
            {
                //大飞
                itemArr[0].ShowDafei();
            }
        }
        itemArr[0].ShowDefen(ret.defenlong[0]);
        btnClose.SetActive(true);
        btnShared.SetActive(false);
        // With 4 items, the panel closes itself about 0.5 + 2 + 0.05 + 7 = 9.55 s after Show.
        yield return new WaitForSeconds(7f);
        GameRun.Self.G_SuanFenOver();
        btnClose.SetActive(true);
        btnShared.SetActive(false);
        if (objSelf.activeSelf)
        {
            sm_close_click();
        }
    }

    public void sm_close_click()
    {
        // Payment is shown before the closing tween starts.
        GameRun.Self.showPay();
        Hide();
    }
    public void sm_share_click()
    {
        uiBtnFunction.Self.sm_share_click();
    }
}
