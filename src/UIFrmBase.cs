/*
 * A base class for NGUI frames that share depth bands, layer exclusivity and one click-blocking
 * back panel. SetParent runs Init once. Init gives the frame's panels depths from a per-layer
 * counter, registers the frame in a static list and deactivates it. Show hides the other frames on
 * the same layer and moves the shared back collider to just below this frame. Hide hands that
 * collider to the deepest remaining visible frame that wants one, or turns it off. Show and hide
 * handlers fire once and are then cleared.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The enum values 0 to 5 are used as indexes into depthArr.
/// </summary>
public enum UILayer{BackGround=0,Bottom=1,Game,Oper,MsgBox,OptTop} //背景层，底部面板，游戏面板，操作面板，消息面板，顶层面板

public class UIFrmBase : MonoBehaviour
{
    /// <summary>
    /// The reference screen size; back colliders are made 5 units larger than this.
    /// </summary>
    public static int normalScreenWidth = 854;
    public static int normalScreenHeight = 480;
    private static List<UIFrmBase> AllFrmArr = new List<UIFrmBase>();
    [SerializeField]
    private UILayer uilayer = UILayer.Game; 
    #region EVENT  
    public event UIFrmDone eventFrmShow;
    public event UIFrmDone eventFrmHide;
    #endregion  
    protected const float AniTime = 0.1f;
    protected UIPanel panel;  
    protected GameObject objSelf;
    protected Transform tranSelf;
 
    /// <summary>
    /// Show sets 1 and Hide sets 2; showDone and hideDone return it to 0, which blocks re-entry
    /// while a transition is running.
    /// </summary>
    private byte anistate = 0; //0 正常
    private bool haveInit = false;
    /// <summary>
    /// One back panel is shared by all frames; backObj records which frame currently owns it.
    /// </summary>
    static private UIPanel backImg = null;
    static private GameObject backObj = null;

    private int frontBoxDepth;
    public bool haveBackCollider = true; //true:界面显示后会增加一个背景，使不能点击该界面下方的东西

    #region MAGIC
    /// <summary>
    /// Running depth counters, one per layer, that each setPanelDepth call advances.
    /// </summary>
    static int[] depthArr = new int[] { 0, 200, 400, 600, 800, 1000 };

    private void setPanelDepth()
    {
        int idx = 0;
        List<UIPanel> other = new List<UIPanel>();
        if (uilayer == UILayer.BackGround)
        {
            idx = 0;
        }
        else if (uilayer == UILayer.Bottom)
        {
            idx = 1;
        }
        else if (uilayer == UILayer.Game)
        {
            idx = 2;
        }
        else if (uilayer == UILayer.Oper)
        {
            idx = 3;
        }
        else if (uilayer == UILayer.MsgBox)
        {
            idx = 4;
        }
        else if (uilayer == UILayer.OptTop)
        {
            idx = 5;
        }

        panel = objSelf.GetComponent<UIPanel>();
        // For example, the first Game frame with two nested panels gets depth 400, its panels get
        // 401 and 402, and the counter ends at 404, so the next Game frame starts at 404.
        panel.depth = depthArr[idx]++;

        getPanelComp(tranSelf, other);
        foreach (UIPanel p in other)
        {
            p.depth = depthArr[idx]++;
        }
        depthArr[idx]++;
    }

    /// <summary>
    /// Walks the whole subtree and collects its panels, skipping any node that carries its own
    /// UIFrmBase. That includes the root, so the frame's own panel is not numbered twice.
    /// </summary>
    private void getPanelComp(Transform t,List<UIPanel>arr)
    {
        int childLen = t.childCount;
        Transform child = null;
        UIPanel pan = t.GetComponent<UIPanel>();
        UIFrmBase uif = t.GetComponent<UIFrmBase>();
        if (pan != null && uif == null)
        {
            arr.Add(pan);
        }
        if (childLen > 0)
        {
            for (int i = 0; i < childLen; i++)
            {
                child = t.GetChild(i);
                getPanelComp(child, arr);
            }
        }
    }
    
    #endregion
   
    protected virtual void Init()
    {
        // haveInit makes repeated SetParent calls skip depth assignment and registration.
        if (!haveInit)
        {
            haveInit = true;
            objSelf = this.gameObject;
            tranSelf = this.transform;
            setPanelDepth();

            if (!AllFrmArr.Contains(this))
            {
                AllFrmArr.Add(this);
            }
            // Frames start inactive; Visible reads activeSelf, so objSelf must be set by Init
            // before Show or Hide is used.
            objSelf.SetActive(false);
        }
    }

    ///获取窗口是否显示
    public bool Visible
    {
        get
        {
            return objSelf.activeSelf;
        }
    }

    public virtual void Show()
    {
        if (!Visible && anistate != 1)
        {
            anistate = 1;
            if (haveBackCollider)
            {
                // The first frame that wants a back collider creates the shared panel under its
                // own parent; every later frame reuses it.
                if (backImg == null)
                {
                    AddBackCollider();                    
                    Resources.UnloadUnusedAssets();
                }
                backObj = objSelf;

                backImg.gameObject.SetActive(true);
                // One depth below the frame, so the collider covers every panel beneath it but not
                // the frame itself.
                backImg.depth = panel.depth - 1;
            }

            // Frames on the same layer are exclusive; background frames skip this and can stack.
            if (uilayer != UILayer.BackGround)
            {
                int len = AllFrmArr.Count-1;
                for (int i = len; i > -1; i--)
                {
                    UIFrmBase uif = AllFrmArr[i];
                    if (uif != null && uif.uilayer == uilayer && uif != this)
                    {
                        uif.Hide();
                    }
                }
            }
            objSelf.SetActive(true);
            showDone();  //动画完成或，无动画直接显示的后续操作
        }     
    }

    private void AddBackCollider()
    {
        GameObject obj = Instantiate(Resources.Load("UIPrefabs/backCollider")) as GameObject;
        Transform objTranform = obj.transform;
        objTranform.parent = this.tranSelf.parent;
        objTranform.localScale = new Vector3(1f, 1f, 1f);
        objTranform.localPosition = Vector3.zero;
        backImg = obj.GetComponent<UIPanel>();
        // backCollider 比屏幕大些，其他的 背景动画 则只是等于屏幕尺寸
        UISprite sp = objTranform.Find("backCollider").GetComponent<UISprite>();
        sp.width = normalScreenWidth + 5;
        sp.height = normalScreenHeight + 5;
        BoxCollider col = sp.GetComponent<BoxCollider>();
        col.size = new Vector3(sp.width, sp.height, 0);

        Transform other = objTranform.Find("backBlurTexture");
        if (other != null)
        {
            UITexture uit = other.GetComponent<UITexture>();
            uit.width = normalScreenWidth + 5;
            uit.height = normalScreenHeight + 5;
        }
    }

    public virtual void Hide()
    {
        bool didSetBack = false;
        if (Visible && anistate != 2)
        {
            anistate = 2;
            if (haveBackCollider&&backObj==objSelf)
            {
                // Sorting by depth, highest first, makes the first visible match the topmost frame
                // that still needs the collider.
                AllFrmArr.Sort(delegate(UIFrmBase a, UIFrmBase b) { return b.panel.depth - a.panel.depth; }); //倒序的方式重新排序
                for (int i = 0; i < AllFrmArr.Count; i++)
                {
                    if (AllFrmArr[i] != null && AllFrmArr[i].Visible && AllFrmArr[i]!= this&&AllFrmArr[i].haveBackCollider)
                    {
                        backObj = AllFrmArr[i].objSelf;
                        backImg.depth = AllFrmArr[i].panel.depth - 1;
                        backImg.gameObject.SetActive(true);
                        didSetBack = true;
                        break;
                    }
                }
                if (!didSetBack)
                {
                    backImg.gameObject.SetActive(false);
                }
            }
            //无动画时直接隐藏
            hideDone();
        }
    }

    public virtual void DestroySelf() 
    {
        
    }

    //隐藏动画完成
    protected virtual void hideDone()
    {
        anistate = 0;

        if (eventFrmHide != null)
        {
            eventFrmHide();
        }
        // Handlers are dropped after firing, so a subscriber must add itself again before each
        // show or hide.
        eventFrmHide = null;

        objSelf.SetActive(false);
    }

    //显示动画完成
    protected virtual void showDone()
    {
        anistate = 0;
        if (eventFrmShow != null)
        {
            eventFrmShow();
        }
        eventFrmShow = null; //只需要执行一次就可以了
    }

    /// <summary>
    /// Resets the position and scale under the new root, then runs the one-time Init.
    /// </summary>
    public void SetParent(Transform root)
    {
        if (tranSelf == null)
        {
            tranSelf = this.transform;
        }
        tranSelf.parent = root;
        tranSelf.localPosition = Vector3.zero;
        tranSelf.localScale = new Vector3(1f, 1f, 1f);
        Init();
    }
}
