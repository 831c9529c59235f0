/*
 * Runs the desk countdown bar. ShowOper starts a countdown of the given length. FixedUpdate then
 * widens the cover from 20 to its original width and, in the last five seconds, pops a digit with
 * a tick sound. At the end it acts on currOperType and hides. Two timeouts on type 1 or 2 switch
 * to auto state, where countdowns last 1 s and show no digits.
 */
using UnityEngine;
using System.Timers;

public class uiDaojishi : MonoBehaviour
{
	private static uiDaojishi self=null;
	
	/// <summary>
	/// Setting auto state also clears the timeout count, so the next switch needs two fresh
	/// timeouts.
	/// </summary>
	public bool IsAutoState{
		set{
			outTimeCount = 0;
			isAutoState = value;
		}
	}
	public static uiDaojishi Self{
		get{ return self; }
	}
	float expAniTime=1f;
	
	[SerializeField] 
	private UISprite cover;
	private float coverWidth;
	[SerializeField]
	private UILabel txtNum;
	[SerializeField]
	private Transform root;

	GameObject objTxt;
	GameObject objself;

	bool isAutoState = false;
	int outTimeCount = 0;
	bool flgAni = false;
	float passTime = 0f;
	int lastLeftTime = 0;
	[HideInInspector]
	public byte currOperType;

	// Use this for initialization
	void Awake ()
	{
		if (self == null)
			self = this;
		objself = gameObject;
		objTxt = txtNum.gameObject;
		// Read before Hide, so it holds the full design width used as the bar's end width.
		coverWidth = cover.width;	
		Hide();
	}

	public void ShowOper(byte oper, float tm)
	{
        ShowOper(oper, tm, false);       
	}

    public void ShowOper(byte oper, float tm,bool up)
    {
        if (up)
        {
            root.localPosition = new Vector3(-125, 120, 0);//上浮一点
        }
        else
        {
            root.localPosition = new Vector3(-125, 100, 0);
        }
        objself.SetActive(true);
        flgAni = true;
        objTxt.SetActive(false);
        // In auto state the requested duration is ignored and replaced by 1 s.
        if (!isAutoState)
        {
            expAniTime = tm;
        }
        else
        {
            expAniTime = 1;
        }
        passTime = 0f;
        // Because lastLeftTime starts at 0, a countdown shorter than 1 s never shows a digit.
        lastLeftTime = 0;
        currOperType = oper;
    }

    /// <summary>
    /// Ignored when no countdown is running.
    /// </summary>
    public void ShowOperAddTime(float tm)
    {
        // Extends the running countdown.
        if (flgAni)
        {
            expAniTime += tm;
        }
    }
	
	public void Hide(){
		objself.SetActive(false);
		flgAni = false;
	}
	
	//桌子倒数
	void FixedUpdate ()
	{
		if (flgAni) {
			passTime += Time.deltaTime;
			if(passTime<expAniTime){
				// For example, with a 10 s countdown at 6.3 s, leftTime is 3 and "4" is shown,
				// while the cover is at 63% of the way from 20 to the full width.
				int leftTime = (int)(expAniTime-passTime);
				cover.width = (int)Mathf.Lerp(20,coverWidth,passTime/expAniTime);
				// A digit shows only when the whole second changes, so each value pops once.
				if(leftTime<5&&!isAutoState&&lastLeftTime!=leftTime){
					txtNum.text = (leftTime+1).ToString();
					txtNum.alpha = 1;
					TweenScale.Begin(objTxt,0.5f,new Vector3(2,2,2));
					TweenAlpha.Begin(objTxt,0.5f,0);
					SoundHelper.Self.PlaySound("second");
					lastLeftTime = leftTime;
				}
			}else{
				switch(currOperType){
				case 1:
                    uiGameOper.Self.DaojishiOver();
                    PaiArr.ReColor();
					break;
				case 2:
					GameRun.Self.DaojishiOver();
                    PaiArr.ReColor();
					break;
				case 3:
					// Case 3 sends 3_1(csPlayerOffline, 0, 0) only for a player not in psNormal. At desk
					// type 1 it is sent only for a player who is not the desk owner.
					if(Desk.Players[0].State!=(int)PlayerState.psNormal){
						if(Desk.DeskType == 0)
						{
							MessageLogic.SendMsg_3_1((byte)PlayerCommState.csPlayerOffline, 0, 0);
						}
						else if(Desk.DeskType == 1 && Desk.Owner != Desk.Players[0].Uid)
						{
							MessageLogic.SendMsg_3_1((byte)PlayerCommState.csPlayerOffline, 0, 0);
						}
					}
					//观战
					uiMainOper.Self.ShowGameOper(1);
					break;
				case 5:
					uiGameBegin.Self.HideJiabei();
					break;
				}
				// Only timeouts of types 1 and 2 outside auto state are counted. The second one
				// turns on auto play through ShowGameOper(3).
				if(!isAutoState && currOperType < 3)
				{	
					outTimeCount ++;
					if(outTimeCount > 1)
					{
						uiMainOper.Self.ShowGameOper(3);
						isAutoState = true;
					}
				}
				Hide();
			}
		}
	}

}
