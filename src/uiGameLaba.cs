/*
 * Scrolls queued text messages across a banner one at a time. The state field is 0 when idle, 1
 * when the banner is shown and the next message can start, and 2 while a message scrolls.
 * AddMessage queues a message and tries to start it. The TweenPosition finish callback starts the
 * next message or hides the banner.
 */
using System.Collections.Generic;
using UnityEngine;

public class uiGameLaba : MonoBehaviour
{
    static uiGameLaba self = null;

    [SerializeField]
    UILabel txtmsg;
    [SerializeField]
    UISprite backimg;

    public static uiGameLaba Self
    {
        get
        {
            return self;
        }
    }

    List<string> allmsg = new List<string>();

    int state;
    void Start()
    {
        // Self stays null until Start runs.
        if (self == null) self = this;
        txtmsg.text = string.Empty;
        backimg.enabled = false;
        state = 0;
        var tp = txtmsg.GetComponent<TweenPosition>();
        tp.onFinished.Add(new EventDelegate(onfinish));
    }
    

    public void ShowMessage()
    {
        if (state == 0)
        {
            state = 1;
            backimg.enabled = true;
        }
        if(state==1)
        {
            state = 2;
            string msg = allmsg[0];
            allmsg.RemoveAt(0);
            txtmsg.text = msg;
            txtmsg.transform.localPosition = new Vector3(240, 0, 0);
            // The text moves from x=240 to x=-240-width, a distance of width+480 at 0.02s per
            // unit. A 220-wide message travels 700 units in 14s.
            int w = txtmsg.width + 480;
            float time = w * 0.02f;
            TweenPosition.Begin(txtmsg.gameObject, time,new Vector3( -240-txtmsg.width,0,0));
        }
    }
    void onfinish()
    {
        if (state == 2)
        {
            if (allmsg.Count > 0)
            {
                state = 1;
                ShowMessage();
            }
            else
            {
                backimg.enabled = false;
                txtmsg.text = string.Empty;
                state = 0;
            }
        }
    }

    public void AddMessage(string msg)
    {
        allmsg.Add(msg);
        ShowMessage();
    }
}
