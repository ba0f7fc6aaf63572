/*
 * Shows the ladder reward panel: the player's rank and own reward, a grid of every reward tier
 * sorted by lowest rank, a row of shop item icons, and a countdown to the next 20:30. RefreshData
 * builds the panel and starts a one-second UpdatePassTime timer that ticks the clock; OnDisable
 * stops it. Reward rows are pooled in cacheItemList and are only instantiated when the tiers
 * outnumber the pool.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class HKLadderRewardUI : MonoBehaviour {

	public UILabel timeLabel;
	
	public UILabel rankLabel;

	public List<UISprite> equipIconList;

	public List<UISprite> equipqualityIconList;
	
	public HKLadderRewardItem myRewardItem;
	
	public UIGrid item_Grid;
	
	public GameObject rewardItemPrefab;
	
	public List<HKLadderRewardItem> cacheItemList;

	public GameObject bgMask;

	/// <summary>
	/// Next 20:30 target; timeNow is advanced one second per tick rather than reread from the
	/// clock.
	/// </summary>
	DateTime refTime;

	DateTime timeNow;
	
	// Use this for initialization
	void Start () {
		UIEventListener.Get(bgMask).onClick += BgMaskClick;
	}

	void OnDisable(){
		CancelInvoke("UpdatePassTime");
	}

	public void SetJingJiChangData(HKSpriteDefine.HKPlayerState _state, List<ShopItemModel> _list)
	{
		// Ignores lists for any state other than the hero's occupation.
		if(_state != (HKSpriteDefine.HKPlayerState)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation)
			return;
		
		List<ShopItemModel> list = new List<ShopItemModel>(_list);
		// Drops items from the front until the list fits, keeping the last ones: 6 items for 4
		// icons keeps items 3 to 6. Fewer items than icons leaves the icons untouched.
		while(list.Count > equipIconList.Count)
		{
			list.RemoveAt(0);
		}
		if(list == null || list.Count != equipIconList.Count)
			return;

		for(int i = 0;i<equipIconList.Count;i++)
		{
			ShopItemModel info = list[i];
			// The icon's name holds the item id so OnShopItemClick can parse it back;
			// equipqualityIconList must have at least as many entries as equipIconList.
			equipIconList[i].name = info.item_id + string.Empty;
			UIEventListener.Get(equipIconList[i].gameObject).onClick = OnShopItemClick;
			HKIconManager.SetImage(equipIconList[i], HKAtlasDefine.ITEM_ICON, info.itemDataBase.icon);
			string str = HKItemDefine.getGradeImg((byte)info.itemDataBase.grade);
			HKIconManager.SetImage(equipqualityIconList[i], HKAtlasDefine.COMMON_ICON, str);
		}
	}
	void OnShopItemClick(GameObject go)
	{
		GameObject uiObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ItemInfomationWindow, false);
		HKUIItemInfomationWindow uiScript = uiObj.GetComponent<HKUIItemInfomationWindow>();
		uiScript.Init(int.Parse(go.name));
	}

	/// <summary>
	/// 刷新面板
	/// </summary>
	public void RefreshData (){
		int myRank = HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().myRank;
		HKSingletonMonoBehaviour<HKShopManager>.GetInstance().GetShopItemListByState((HKSpriteDefine.HKPlayerState)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation);
		rankLabel.text =  myRank + string.Empty;
		myRewardItem.RefreshData_Self(HKSingletonMonoBehaviour<HKLoadderDataManager>.GetInstance().GetModelDataByRank(myRank));
		List<HKTiantiRewardItem> dataList = HKSingletonMonoBehaviour<HKLoadderDataManager>.GetInstance().GetAllData();
		dataList = dataList.OrderBy(l=>l.rank_min).ToList();
		for (int i = 0,max = dataList.Count; i < max; i++) {
			HKLadderRewardItem temp;
			// Reuses cached rows first and instantiates a new row under the grid only when the
			// tiers outnumber the cache.
			if (i < cacheItemList.Count) {
				temp = cacheItemList[i];
			} else {
				GameObject tempObj = GameObject.Instantiate(rewardItemPrefab);
				tempObj.transform.parent = this.item_Grid.transform;
				tempObj.transform.localScale = Vector3.one;
				temp = tempObj.GetComponent<HKLadderRewardItem>();
				cacheItemList.Add(temp);
			}
			temp.name = i + string.Empty;
			temp.RefreshData_Normal(dataList[i]);
		}
		this.item_Grid.repositionNow = true;

		timeNow = DateTime.Now;
		// Before 20:30 the target is today's 20:30, otherwise tomorrow's: at 19:00 the label reads
		// 01:30:00, and at 21:00 it reads 23:30:00.
		if(timeNow.Hour < 20 || (timeNow.Hour == 20 && timeNow.Minute < 30)){
			refTime = new DateTime(timeNow.Year,timeNow.Month,timeNow.Day,20,30,0);
		}
		else{
			refTime = DateTime.Now.AddDays(1);
			refTime = new DateTime(refTime.Year,refTime.Month,refTime.Day,20,30,0);
		}

		TimeSpan span =  refTime - timeNow;
		// Rebuilding from hours, minutes and seconds drops days and fractional seconds, which
		// gives an hh:mm:ss label.
		TimeSpan newSpan = new TimeSpan(span.Hours,span.Minutes,span.Seconds);
		this.timeLabel.text = newSpan.ToString();
		// Cancels first, so repeated RefreshData calls keep a single repeating timer.
		CancelInvoke("UpdatePassTime");
		InvokeRepeating("UpdatePassTime", 1.0f, 1.0f);
	}
	
	void UpdatePassTime(){
		timeNow = timeNow.AddSeconds(1);
		TimeSpan span =  refTime - timeNow;
		// Once less than a minute remains, each tick calls RefreshData instead of updating the
		// label; that call recomputes the target from the clock and restarts the timer.
		if(span.Hours == 0 && span.Minutes == 0){
			RefreshData();
		}
		else{
			TimeSpan newSpan = new TimeSpan(span.Hours,span.Minutes,span.Seconds);
			this.timeLabel.text = newSpan.ToString();
		}
	}

	
	/// <summary>
	/// 关闭界面
	/// </summary>
	/// <param name="go">Go.</param>
	void BgMaskClick (GameObject go) {
		// Hides the panel by moving it to local x 6000; the object stays active, so the countdown
		// keeps running.
		this.transform.localPosition = new Vector3(6000f, 0f, 0f);
	}
}
