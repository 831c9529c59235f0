/*
 * Plays the per-seat flying item effects. Start hides every seat's effect, and ShowEff sends an
 * item from the user's seat to the receiver's seat, optionally with a score label.
 */
using UnityEngine;

//飞星星脚本。
public class uiEffObj :MonoBehaviour {

    [SerializeField]
    uiUserEff[] userArr;
      private static uiEffObj self=null;
      public static uiEffObj Self
      {
          get { return self; }
      }

    // Use this for initialization
    void Start() {
        if (self == null)
            self = this;
        foreach(uiUserEff obj in userArr){
            obj.Hide();
        }
    }
	
    /// <summary>
    /// 飞星星
    /// </summary>
    public void ShowEff(int use_idx, int rec_idx, int itemid, int val)
    {
        // The receiver's own score label is used. For example, 5 shows "+5", -3 shows "-3", and 0
        // passes null so that no label is shown.
        UILabel showtxt = userArr[rec_idx].piaofen;
        if (val > 0)
        {
            showtxt.text = "+" + val.ToString();
        }
        else if (val < 0)
        {
            showtxt.text = val.ToString();
        }
        else
        {
            showtxt = null;
        }
        userArr[use_idx].Play(userArr[rec_idx].transRec,itemid,showtxt);
    }

}
