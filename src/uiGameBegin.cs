/*
 * Runs the round-start screen as a singleton set in Awake. ShowReady shows only the local seat,
 * seat 0, and marks the other seats empty. Show fills in the other seats and starts playani, which
 * fades in the backdrop, reveals the seats, opens jiabeiFrm, labels each seat with its wealth rank
 * and then starts the uiDaojishi countdown. Hide fades the screen out and gives each seat back to
 * uiUserinfo. HideJiabei closes the frame and the countdown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class uiGameBegin : MonoBehaviour 
{
	static uiGameBegin self=null;

	[SerializeField]
    uiUserItem[] userArr;
	[SerializeField]
	uiJiabeiFrm jiabeiFrm;
    [SerializeField]
    UISprite backColor;


	[SerializeField]
	GameObject[] bgArr;

    [SerializeField]
    UILabel[] pMoneyIndex;


	public static uiGameBegin Self
	{
		get
		{
			return self;
		}
	}

	public void ShowReady()
	{
		// Awake leaves this object inactive, so this only runs while the screen is hidden.
		if (!this.gameObject.activeSelf)
		{
            UIManage.Self.GetFrm<UIFrmTips>().Hide();
			this.gameObject.SetActive(true);

            byte selfid = 0;
            // Starts at 1 because seat 0 is the local player, who is set up after the loop.
            for (byte i = 1; i < HallConfig.DESK_MAXNUM; i++)
            {
                uiUserinfo.Self.HideUser(i, false);

                bgArr[i].SetActive(true);

                userArr[i].Hide(false);
            }

			userArr[selfid].SetUser(selfid);
			userArr[selfid].ShowUser(selfid);

            foreach (UILabel l in pMoneyIndex)
            {
                l.gameObject.SetActive(false);
            }
 


		}
	}
	void Awake()
	{
		if (self == null) self = this;
        // Ten units wider and taller than the screen, with the collider matched, so the backdrop
        // covers the whole screen and catches touches over it.
        backColor.width = UIFrmBase.normalScreenWidth+10;
        backColor.height = UIFrmBase.normalScreenHeight+10;
        var b =  backColor.GetComponent<BoxCollider>();
        b.size = new Vector3(backColor.width, backColor.height, 0);
		this.gameObject.SetActive(false);
	}

	public void Show()
	{
		this.gameObject.SetActive(true);
		for (int i = 1; i < HallConfig.DESK_MAXNUM; i++)
		{
			userArr[i].SetUser(i);
		}
		StartCoroutine(playani());
	}

	IEnumerator playani()
	{
		backColor.alpha = 0;
		// Fades the backdrop from 0 to 0.6 over 0.5s, starting after a 0.5s delay.
		var tw = TweenAlpha.Begin(backColor.gameObject,0.5f,0.6f);
		tw.delay = 0.5f;
		tw.from = 0;
		tw.to = 0.6f;
        uiBtnFunction.Self.ShowDijin();

		for (int i = 1; i< HallConfig.DESK_MAXNUM; i++)
		{
			bgArr[i].SetActive(false);
            userArr[i].ShowUser(i);
		}
		yield return new WaitForSeconds(0.5f);
		jiabeiFrm.Show();

		List<tmpMoney> coins = new List<tmpMoney>();
		yield return new WaitForSeconds(0.5f);

		for (byte i = 0; i < HallConfig.DESK_MAXNUM; i++)
		{
            coins.Add(new tmpMoney(i, Desk.Players[i].m_Coin0));
		}
        // Sorts by coin, highest first. For coins of 500, 900 and 200 at seats 0, 1 and 2, seat 1
        // is ranked 1 with strCaifuIndex, and seats 0 and 2 are ranked 2 and 3 with
        // strCaifuIndex1.
        coins.Sort(((a, b) =>
        {
            return b.coin.CompareTo(a.coin);
        }));

        for (byte i = 0; i < HallConfig.DESK_MAXNUM; i++)
        {
            pMoneyIndex[coins[i].index].gameObject.SetActive(true);
            if (i == 0)
            {
                pMoneyIndex[coins[i].index].text = string.Format(ConstString.Constring.strCaifuIndex, i + 1);

            }
            else
            {
                pMoneyIndex[coins[i].index].text = string.Format(ConstString.Constring.strCaifuIndex1, i + 1);
            }
            // Shows the rank labels one by one, 0.2s apart.
            yield return new WaitForSeconds(0.2f);
        }
		
        uiDaojishi.Self.ShowOper(5, 5f, true);

	}

	public void Hide()
	{
		StartCoroutine(hideani());
	}

	IEnumerator hideani()
	{
		float time = 0.5f;
		var tw = TweenAlpha.Begin(backColor.gameObject, time, 0);
		tw.delay = 0;
        uiBtnFunction.Self.ShowDijinAni();

		for (int i = 0; i < HallConfig.DESK_MAXNUM; i++)
		{
			userArr[i].Hide(true);
		}

		// Waits for the 0.5s fade to end before giving the seats back and deactivating.
		yield return new WaitForSeconds(time);
		for (byte i = 0; i < HallConfig.DESK_MAXNUM; i++)
		{
			uiUserinfo.Self.ShowUserInfo(i);
		}
		this.gameObject.SetActive(false);

	}

    public void HideJiabei()
    {
        jiabeiFrm.Hide();
        uiDaojishi.Self.Hide();
    }
    /// <summary>
    /// Pairs a seat index with its coins so the seats can be sorted by wealth.
    /// </summary>
    public class tmpMoney
    {
        public int index;
        public long coin;

        public tmpMoney(int i, long c)
        {
            index = i;
            coin = c;
        }
    }

}
