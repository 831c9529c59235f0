/*
 * A popup panel that previews a set of prize boxes and plays the reveal when one is won. Awake
 * looks up every widget by child path. Show and ShowCallback draw the progress bar and the prize
 * row from BaoXiangManager.Self. Once Done reaches Need, the refresh button and bar are hidden and
 * the boxes become pickable. ShowReward plays a DOTween sequence that opens the chosen box; when
 * it finishes, the other slots are reassigned and the manager's IsReqGetReward flag is set.
 * Refresh requests are blocked by the refreshing flag until ShowCallback or RefreshCallback clears
 * it.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class UIFrmBaoXiang : MonoBehaviour {
	private UISprite BgBackCollider;
	private UILabel TitleLabel;
	private Transform PrizeList;
	private UILabel RefreshLabel;
	private UISlider BoxProgress;
	private UILabel ProgressLabel;
	private Transform Bg;
	private Transform Bg2;
	private Transform BtnRefresh;
	private Transform Mask;
	private Transform RewardContent;
	private UISprite RewardBackCollider;
	private UISprite rewardBox;
	private UISprite rewardGuang;
	private UITexture rewardItem;
	private UILabel rewardItemDesc;
	private Transform rewardBtnOk;
	private UISprite DetailBackCollider;
	private Transform DetailContent;
	private UILabel DetailItemName;
	private UITexture DetailItemIcon;
	private UILabel DetailDesc;

	private int rewardIdx; //当前中奖后翻到哪个index宝箱
	private BaoXiangBoxPrize rewardBoxPrize; //当前中奖后，翻中的是那些箱子
	private int rewardRoomId; //当前中奖后对应的宝箱roomid

	/// <summary>
	/// Built once with auto-kill off, so later rewards replay it with Restart instead of rebuilding
	/// it.
	/// </summary>
	private DG.Tweening.Sequence mySequence;
	private DG.Tweening.Tweener guangTween;
	private string titleTxt = string.Empty;


	private bool refreshing; //是否在刷新中

	private List<UIBaoXiangItem> ItemList = new List<UIBaoXiangItem>(); //宝箱列表
	/// <summary>
	/// ItemWidth and ItemGap are multiplied by ItemScale once in Awake: 210 becomes 189 and 10
	/// becomes 9, so every layout after that uses the scaled values.
	/// </summary>
	public float ItemScale = 0.9f;
	public float ItemWidth = 210f;
	public float ItemGap = 10f;

	void Awake() {
		BgBackCollider = transform.Find("bgContent/backCollider").GetComponent<UISprite>();
		TitleLabel = transform.Find("mainContent/TitleLabel").GetComponent<UILabel>();
		PrizeList = transform.Find("mainContent/PrizeList").GetComponent<Transform>();
		RefreshLabel = transform.Find("mainContent/btnRefresh/animation/back/numRefresh").GetComponent<UILabel>();
		BoxProgress = transform.Find("mainContent/BoxProgress").GetComponent<UISlider>();
		ProgressLabel = transform.Find("mainContent/BoxProgress/ProgressLabel").GetComponent<UILabel>();
		Bg = transform.Find("bgContent/bg");
		Bg2 = transform.Find("bgContent/bg2");
		BtnRefresh = transform.Find("mainContent/btnRefresh").GetComponent<Transform>();
		Mask = transform.Find("maskContent").GetComponent<Transform>();
		RewardContent = transform.Find("rewardContent").GetComponent<Transform>();
		RewardBackCollider = transform.Find("rewardContent/backCollider").GetComponent<UISprite>();
		rewardBox = transform.Find("rewardContent/reward/box").GetComponent<UISprite>();
		rewardGuang = transform.Find("rewardContent/reward/guang").GetComponent<UISprite>();
		rewardItem = transform.Find("rewardContent/reward/item").GetComponent<UITexture>();
		rewardItemDesc = transform.Find("rewardContent/reward/itemDesc").GetComponent<UILabel>();
		rewardBtnOk = transform.Find("rewardContent/btnOK").GetComponent<Transform>();
		DetailContent = transform.Find("detailContent").GetComponent<Transform>();
		DetailBackCollider = transform.Find("detailContent/backCollider").GetComponent<UISprite>();
		DetailItemName = transform.Find("detailContent/title").GetComponent<UILabel>();
		DetailItemIcon = transform.Find("detailContent/itemBg/item").GetComponent<UITexture>();
		DetailDesc = transform.Find("detailContent/descInput/Label").GetComponent<UILabel>();

		// Caches the label's authored text before anything overwrites it, because ShowProgress
		// uses it as a format string and fills {0} with the number of boxes still needed.
		titleTxt = TitleLabel.text;
		ItemWidth *= ItemScale;
		ItemGap *= ItemScale;
	}

	void Start() {
		
	}

	/// <summary>
	/// Parks the panel at z -15 under the given parent and leaves it hidden until Show is called.
	/// </summary>
	public void SetParent(Transform parent) {
		transform.parent = parent;
		transform.localScale = new Vector3(1f,1f,1f);
		transform.localPosition = new Vector3(0f,0f,-15f);
		Hide();
	}

	//显示宝箱预览面板
	public void Show() {
		gameObject.SetActive(true);
		BackColliderResize(BgBackCollider);
		Mask.gameObject.SetActive(true);
		RewardContent.gameObject.SetActive(false);
		DetailContent.gameObject.SetActive(false);
		ShowBg(false);

		// Both the mask enabled above and the mask cleared here run in the same call, so a plain
		// Show ends with the mask off and no item animation.
		ShowCallback();
	}

	/// <summary>
	/// Clears refreshing, so a successful refresh reply arriving here unlocks the refresh button
	/// again.
	/// </summary>
	public void ShowCallback(bool showAni) {
		Mask.gameObject.SetActive(false);
		refreshing = false;
		ShowProgress();
		ShowItem(showAni);
	}

	public void ShowCallback() {
		ShowCallback(false);
	}

	//显示可点击或者的背景
	//isDone: 是否已经完成翻箱子
	public void ShowBg(bool isDone) {
		Bg.gameObject.SetActive(!isDone);
		Bg2.gameObject.SetActive(isDone);
	}
	
	//显示进度条
	public void ShowProgress() {
		int done = BaoXiangManager.Self.Done;
		int need = BaoXiangManager.Self.Need;
		// Done at or above Need switches the panel into pick mode: no refresh, no bar, and the
		// second background.
		bool isOpened = done >= need;
		if (isOpened) {
			BtnRefresh.gameObject.SetActive(false);
			ShowBg(true);
			TitleLabel.text = "请选择您要开启的宝箱";
			BoxProgress.gameObject.SetActive(false);
		} 
		else {
			BtnRefresh.gameObject.SetActive(true);
			ShowBg(false);
			// For example, Need 5 and Done 3 gives 2 in the title, "3/5" in the label and a bar
			// value of 0.6.
			TitleLabel.text = string.Format(titleTxt, need-done);
			ProgressLabel.text = string.Format("{0}/{1}", done, need);
			BoxProgress.gameObject.SetActive(true);
			// Done at or below zero pins the bar at 0.
			BoxProgress.value = (done <= 0) ? 0 : ((float)done)/need;
			RefreshLabel.text = BaoXiangManager.Self.BoxPrizeData.cost.val.ToString();
		}
	}

	//显示宝箱列表
	public void ShowItem() {
		ShowItem(false);
	}

	public void ShowItem(bool showAni) {
		// Resets the manager's flag on every redraw; the reward sequence sets it to true only
		// after the reveal finishes.
		BaoXiangManager.Self.IsReqGetReward = false;
		bool isOpened = BaoXiangManager.Self.Done >= BaoXiangManager.Self.Need;
		List<BaoXiangBoxPrize> list = BaoXiangManager.Self.BoxPrizeData.list;
		// With no prizes, nothing is created or moved, and any existing items keep their old
		// state.
		if (list.Count == 0) {
			return;
		}

		//1.创建宝箱数据
		if (ItemList.Count == 0) {
			for (int i = 0; i < list.Count; i++) {
				GameObject go = Instantiate(Resources.Load("UIPrefabs/UIBaoXiangItem")) as GameObject;
				ItemList.Add(go.GetComponent<UIBaoXiangItem>());
			}
		}
		//2.初始化显示数据
		float minX = (-list.Count+1) * 0.5f * (ItemWidth + ItemGap);
		for (int i = 0; i < list.Count; i++) {
			ItemList[i].transform.parent = PrizeList;
			ItemList[i].transform.localPosition = new Vector3 (minX + i * (ItemWidth+ItemGap), 0f, 0f);
			ItemList[i].transform.localScale = new Vector3 (ItemScale, ItemScale, ItemScale);
			ItemList[i].Show(i, list[i], isOpened, showAni);
		}
	}

	//隐藏面板
	public void Hide() {
		gameObject.SetActive(false);
	}

	//关闭界面
	public void btnClose() {
		Hide();
	}

	//===============获取翻箱子奖励的表现
	public void ShowReward(int idx, BaoXiangBoxPrize boxPrize) {
		rewardIdx = idx;
		rewardBoxPrize = boxPrize;
		BaoXiangBoxInfo room = BaoXiangManager.Self.getBoxInfoCurRoom();
		// The room id picks the box sprite and is capped at 5: room 2 gives 3, and room 7 gives 5.
		rewardRoomId = Mathf.Min(room.roomid + 1, 5);

		RewardContent.gameObject.SetActive(true);
		BackColliderResize(RewardBackCollider);
		// Starts with the closed sprite; the sequence swaps in the "_2" sprite after the second
		// shake.
		setRewardItem(false);
		ShowRewardAni(true);
	}

	//根据翻到的宝箱，来设置面板上的宝箱列表
	private void setMainItemList() {
		List<BaoXiangBoxPrize> srcList = new List<BaoXiangBoxPrize>();
		List<BaoXiangBoxPrize> bxPrizeList = BaoXiangManager.Self.BoxPrizeData.list;
		foreach (BaoXiangBoxPrize bp in bxPrizeList) {
			if (bp.item != rewardBoxPrize.item || bp.val != rewardBoxPrize.val) {
				srcList.Add(bp);
			}
		}

		//翻到的宝箱
		ItemList[rewardIdx].Show(rewardIdx, rewardBoxPrize, false);

		int srcCnt = srcList.Count;
		// The other slots take srcList from its end backwards, so the remaining prizes appear in
		// reverse order.
		foreach (UIBaoXiangItem item in ItemList) {
			if (item.Idx != rewardIdx) {
				item.Show(item.Idx, srcList[--srcCnt], false);
			}
		}
	}

	//设置宝箱开启后的物品
	private void setRewardItem(bool isOpen) {
		// Builds the sprite name from the room id, for example "baoxiang_3" when closed and
		// "baoxiang_3_2" when open.
		rewardBox.spriteName = string.Format("baoxiang_{0}{1}", rewardRoomId, isOpen ? "_2" : string.Empty);
		string itemName = ResHelper.Self.GetItemName(rewardBoxPrize.item);
		ResHelper.Self.AddItemToUI(rewardBoxPrize.item, rewardItem, 90);
		rewardItemDesc.text = string.Format("{0} x {1}", itemName, rewardBoxPrize.val);
	}

	//播放获奖动画
	private void ShowRewardAni(bool isShow) {
		if (isShow) {
			// Every part starts at zero scale so that each play, including a restart, pops the
			// parts in from nothing.
			rewardBox.transform.localScale = Vector3.zero;
			rewardGuang.transform.localScale = Vector3.zero;
			rewardItem.transform.localScale = Vector3.zero;
			rewardItemDesc.transform.localScale = Vector3.zero;
			rewardBtnOk.localScale = Vector3.zero;
			
			if (mySequence != null) {
				mySequence.Restart();
			} 
			else {
				mySequence = DG.Tweening.DOTween.Sequence();
				mySequence.SetAutoKill(false);
				// The timeline runs 0.1 s wait, 0.5 s grow to 2x, 0.1 s, 0.3 s shake, 0.1 s, 0.5 s
				// shake with a sprite swap, 0.1 s, 0.2 s joint pop-in of glow, item, text and OK
				// button, then 0.1 s: 2.0 s in total.
				mySequence.AppendInterval(0.1f);
				mySequence.Append(rewardBox.transform.DOScale(new Vector3(2f,2f,2f), 0.5f));
				mySequence.AppendInterval(0.1f);
				mySequence.Append(rewardBox.transform.DOShakePosition(0.3f, new Vector3(20f,40f,0f), 40, 90f, false));
				mySequence.AppendInterval(0.1f);
				mySequence.Append(rewardBox.transform.DOShakePosition(0.5f, new Vector3(40f,20f,0f), 40, 90f, false).OnComplete(() => {
						rewardBox.spriteName = string.Format("baoxiang_{0}_2", rewardRoomId);
					}));
				mySequence.AppendInterval(0.1f);
				mySequence.Append(rewardGuang.transform.DOScale(new Vector3(2f,2f,2f), 0.2f));
				mySequence.Join(rewardItem.transform.DOScale(Vector3.one, 0.2f));
				mySequence.Join(rewardItemDesc.transform.DOScale(Vector3.one, 0.2f));
				mySequence.Join(rewardBtnOk.transform.DOScale(Vector3.one, 0.2f));
				// OnComplete is attached to the whole sequence, so it runs at the end of every
				// play. It starts or restarts the endless glow spin (one turn per 10 s),
				// rearranges the slots, and only then lets the manager take the reward.
				mySequence.AppendInterval(0.1f).OnComplete(() => {
						if (guangTween != null) {
							guangTween.Restart();
						}
						else {
							guangTween = rewardGuang.transform.DORotate(new Vector3(0f,0f,360f*1f), 10f, RotateMode.FastBeyond360)
									.SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);
							guangTween.SetAutoKill(false);
						}
						
						setMainItemList();
						BaoXiangManager.Self.IsReqGetReward = true;
					});
			}
		} 
		else {
			// Closing the reward pauses only the glow spin; the sequence is left as it is.
			if (guangTween != null) {
				guangTween.Pause();
			}
		}
	}

	/// <summary>
	/// Stretches a back collider and its BoxCollider 5 units past the reference screen, 859 by 485,
	/// so clicks cannot reach anything behind it.
	/// </summary>
	private void BackColliderResize(UISprite backCollider) {
		backCollider.width = UIFrmBase.normalScreenWidth + 5;
		backCollider.height = UIFrmBase.normalScreenHeight + 5;
		BoxCollider box = backCollider.GetComponent<BoxCollider>();
		box.size = new Vector3(backCollider.width, backCollider.height, 0f);
	}

	//隐藏宝箱开启
	public void HideReward() {
		RewardContent.gameObject.SetActive(false);
		ShowRewardAni(false);
		// When the manager reports IsOverMaxTime, the whole panel closes along with the reward
		// view.
		if (BaoXiangManager.Self.IsOverMaxTime) {
			Hide();
		}
	}

	public void btnRewardOK() {
		HideReward();
		// The reward view is hidden first, and then the manager is asked for the box prize.
		BaoXiangManager.Self.getBoxPrize(true);
	}


	//刷新宝箱
	public void btnRefresh() {
		int done = BaoXiangManager.Self.Done;
		int need = BaoXiangManager.Self.Need;
		// A refresh is refused while the boxes are open and waiting to be picked.
		if (done >= need) { //已经开启成功
			UIManage.Self.GetFrm<UIFrmTips>().Show("请开启宝箱后，再进行刷新！", 2f);
			return;
		}
		// Blocks repeat requests until the refresh is answered.
		if (refreshing) {
			return;
		}
		// Set before the request goes out; cleared by ShowCallback on success or by
		// RefreshCallback on failure.
		refreshing = true;
		BaoXiangManager.Self.refresh();
	}

	public void RefreshCallback(int ret, string msg, object arg) {
		// A return code of 0 redraws the boxes with animation; any other code shows the returned
		// message in a modal tip.
		if (ret == 0) {
			ShowCallback(true);
		}
		else {
			refreshing = false;
			UIManage.Self.GetFrm<UIFrmTipsModal>().Show(msg);
		}
	}

	//显示宝箱说明
	public void ShowDetail(int idx) {
		BaoXiangBoxPrize boxPrize = BaoXiangManager.Self.BoxPrizeData.list[idx];
		ItemSrc srcItem = GameConfig.SrcItemList.GetSrcItemById(boxPrize.item);
		// If the prize has no item config entry, the detail view stays closed.
		if (srcItem == null) {
			return;
		}
		DetailContent.gameObject.SetActive(true);
		BackColliderResize(DetailBackCollider);

		DetailItemName.text = ResHelper.Self.GetItemName(boxPrize.item);
		ResHelper.Self.AddItemToUI(boxPrize.item, DetailItemIcon, 100);
		DetailDesc.text = srcItem.SrcDesc;
	}

	//关闭宝箱说明界面
	public void btnCloseDetail() {
		DetailContent.gameObject.SetActive(false);
	}

	/// <summary>
	/// Behaves the same as btnCloseDetail.
	/// </summary>
	public void btnOkDetail() {
		DetailContent.gameObject.SetActive(false);
	}
}
