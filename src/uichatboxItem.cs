/*
 * Shows a chat bubble that resizes to its text and hides itself 5 seconds after the latest
 * ShowTxt.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class uichatboxItem : MonoBehaviour {
    [SerializeField]
    private UISprite backimg;
    [SerializeField]
    private UILabel txt;

    private float hideTime ;
    private bool flgani = false;
    void Awake() {
        gameObject.SetActive(false);
    }
    public void ShowTxt(string val) {
        this.gameObject.SetActive(true);
        this.txt.text = val;
        // The background is 30 taller than the label; a 40-high label gives 70.
        this.backimg.height = this.txt.height + 30;
        hideTime = 5f;
        UIManage.Self.StartCoroutine(laterHide());
    }

    IEnumerator laterHide()
    {
        // Only one countdown runs at a time; a new ShowTxt resets hideTime to 5, which extends the
        // running loop, and the extra coroutine exits at once.
        if (!flgani) {
            flgani = true;
            while (hideTime > 0)
            {
                yield return new WaitForSeconds(0.5f);
                hideTime -= 0.5f;
            }
            flgani = false;
            this.gameObject.SetActive(false); 
        }
    }

}
