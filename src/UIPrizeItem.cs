/*
 * Shows prize notices one at a time from a static queue. AddPrizeItem appends entries and, if the
 * form is hidden, shows the first one. ShowItem fills the labels, removes that entry from the
 * queue and scales the form up with a TweenScale. The button hides the form when the queue is
 * empty. Otherwise it shrinks the form to zero, and when that tween finishes anidone shows the
 * next entry.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 奖励界面
/// 支持多次提示支持队列
/// </summary>
public class PrizeItemStuct
{
    /// <summary>
    /// 标题，看名称，如恭喜获得
    /// </summary>
    public string title;
    
    public Texture Txt;
    /// <summary>
    /// 描述
    /// </summary>
    public string desc;
}

public class UIPrizeItem : UIFrmBase
{
    /// <summary>
    /// 静态变量，单例
    /// </summary>
    public static UIPrizeItem Self = null;
   
    /// <summary>
    /// 提示框的标题
    /// </summary>
    [SerializeField]
    private UILabel lbTitle;
    /// <summary>
    /// 提示框的描述
    /// </summary>
    [SerializeField]
    private UILabel lbDesc;
    /// <summary>
    /// 奖励/已经获得的道具
    /// </summary>
    [SerializeField]
    private UITexture Texture;

    /// <summary>
    /// 动画
    /// </summary>
    private TweenScale PrizeItemAni;

    /// <summary>
    /// Kept so that anidone can detach it from the tween before ShowItem starts a new one.
    /// </summary>
    private EventDelegate AniFiniesh;

    /// <summary>
    /// 提示的队列
    /// </summary>
    public static List<PrizeItemStuct> PrizeList = new List<PrizeItemStuct>();

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void Init()
    {
        base.Init();
        Self = this;
    }

    /// <summary>
    /// 提示时显示的
    /// </summary>
    public void Show(PrizeItemStuct item)
    {
        base.Show();
        ShowItem(item);
    }

    /// <summary>
    /// 显示提示内容
    /// </summary>
    /// <param name="item"></param>
    private void ShowItem(PrizeItemStuct item)
    {
        lbTitle.text = item.title;
        lbDesc.text = item.desc;
        Texture.mainTexture = item.Txt;
        // Removing the entry here is what advances the queue; btn_OnClick, anidone and
        // AddPrizeItem treat PrizeList[0] as the next entry.
        PrizeList.Remove(item);
        // 提示框动画 TweenScale
        PrizeItemAni = TweenScale.Begin(this.gameObject, AniTime, new Vector3(1.2f, 1.2f, 1f));
    }

    /// <summary>
    /// 按下确定按钮时处理
    /// </summary>
    public void btn_OnClick()
    {
        if (PrizeList.Count > 0)
        {
            // 动画关闭 1、动画结束后继续提示
            PrizeItemAni = TweenScale.Begin(this.gameObject, 0.2f, Vector3.zero);//动画
            // Clears earlier finish handlers on the reused tween so that anidone runs only once
            // per close.
            PrizeItemAni.onFinished.Clear();
            AniFiniesh = new EventDelegate(anidone);
            PrizeItemAni.AddOnFinished(AniFiniesh);
        }
        else
        {
            Hide();
        }
        
    }

    private void anidone()
    {
        if (PrizeList.Count > 0)
        {
            if (PrizeItemAni != null)
            {
                PrizeItemAni.RemoveOnFinished(AniFiniesh);
            }

            ShowItem(PrizeList[0]);
        }
    }

    /// <summary>
    /// 添加提示
    /// </summary>
    /// <param name="list">提示的内容</param>
    public static void AddPrizeItem(List<PrizeItemStuct> list)
    {
        // GetFrm is relied on to create the form, so that Init sets Self before Self is read
        // below.
        if (Self == null)
        {
            UIManage.Self.GetFrm<UIPrizeItem>();            
        }
        for (int i = 0; i < list.Count; i++)
        {
            PrizeList.Add(list[i]);
        }

        // Only a hidden form starts showing. While the form is visible, new entries wait until
        // btn_OnClick reaches them.
        if (Self.Visible == false && PrizeList.Count > 0)
        {
            Self.Show(PrizeList[0]);
        }
    }
}
