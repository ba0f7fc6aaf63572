/*
 * One row of an activity reward list, bound to an HKWelfareData. SetData stops any running
 * countdown and hides the button and labels. It gathers (item id, count) rewards from
 * local_add_goods, then lays out the row by vo.style. Style 1 shows a picture and a claim state.
 * Other styles show reward icons through CreateRewardList, and style 3 also runs a countdown on an
 * HKSimpleTimer before the button appears. Reward views are pooled in cacheItemList and reused on
 * every call, and a press on getBtn passes vo to onGetReward.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKActivityItem : MonoBehaviour
{
	public UILabel nameLabel;
	public UIButton getBtn;
	public UILabel stateLabel;
	public UILabel timeLabel;
	public UITexture pic;
	public UIGrid grid;
	public GameObject taskRewardItemPrefab;

	public List<HKRewardItem> cacheItemList = new List<HKRewardItem>();

	/// <summary>
	/// This is set by the owner; while it is null, button presses are ignored.
	/// </summary>
	public HKActivityItem.OnGetRewardDelegate onGetReward;
	public HKWelfareData vo;

	private List<UISprite> spList;

	/// <summary>
	/// Created lazily on timeLabel the first time a style 3 countdown is needed, and reused
	/// afterwards.
	/// </summary>
	private HKSimpleTimer ticks;

	private void Awake()
	{
		EventDelegate.Add(getBtn.onClick, new EventDelegate.Callback(OnBtnClick));
	}

	private void OnBtnClick()
	{
		UIButton current = UIButton.current;
		// Acts only when NGUI reports getBtn as the button that was clicked.
		if (current == getBtn && onGetReward != null)
		{
			onGetReward(vo);
		}
	}

	public void SetData(HKWelfareData taskViewData)
	{
		// Clearing the old timer's callbacks stops a countdown from earlier data from changing
		// this row after it is rebound.
		if (ticks != null)
		{
			ticks.enabled = false;
			ticks.onTimeOut = null;
			ticks.onTimeUpdate = null;
		}
		vo = taskViewData;
		timeLabel.gameObject.SetActive(false);
		getBtn.gameObject.SetActive(false);
		stateLabel.gameObject.SetActive(false);
		nameLabel.text = "[c7e8ef]" + vo.content_desc;

		//读取数据表
		var itemData = vo.local_add_goods;
		var itemList = new List<KeyValuePair<int, int>>();
		List<KeyValuePair<int, int>> itemSubList;
		int selfProId = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation;

		// Key -1 is read first and the hero's occupation second, so shared rewards come before
		// class rewards. For occupation 2 the keys are -1 and then 2, and a missing key is
		// skipped.
		int[] loadIndexs = new int[] { -1, selfProId };
		for (int i = 0; i < loadIndexs.Length; i++)
		{
			int loadIndex = loadIndexs[i];
			if (itemData.TryGetValue(loadIndex, out itemSubList))
			{
				foreach (var sub in itemSubList)
				{
					itemList.Add(new KeyValuePair<int, int>(sub.Key, sub.Value));
				}
			}
		}
		// In style 1 the state label shows when progress is short of value or the reward is
		// already claimed; otherwise getBtn shows. nameLabel shows show_time in both cases, and
		// the reward views are hidden.
		if (vo.style == 1)
		{
			//判断是否完成
			if (vo.Progress < vo.value || vo.isComplete)
			{
				getBtn.gameObject.SetActive(false);
				stateLabel.gameObject.SetActive(true);
				stateLabel.color = new Color(126f / 255.0f, 173f / 255.0f, 184f / 255.0f);
				stateLabel.text = vo.isComplete ? "已领取" : "未完成";
				nameLabel.text = vo.show_time;
			}
			else
			{
				getBtn.gameObject.SetActive(true);
				nameLabel.text = vo.show_time;
			}
			pic.mainTexture = HKResLoad.GetInstance().Load(vo.pic2, false, AssetBundleType.Texture, "HKAtlas/UITexture_4", false) as Texture;
			for (int i = 0; i < cacheItemList.Count; i++)
			{
				cacheItemList[i].gameObject.SetActive(false);
			}
		}
		else
		{
			// Gold and diamond are added after the table rewards, under fixed ids, and only when
			// they are non-zero.
			if (vo.add_gold != 0)
			{
				itemList.Add(new KeyValuePair<int, int>(102, vo.add_gold));
			}
			if (vo.add_diamond != 0)
			{
				itemList.Add(new KeyValuePair<int, int>(104, vo.add_diamond));
			}
			CreateRewardList(itemList);
			if (!vo.isComplete)
			{
				if (vo.style == 3)
				{
					// Remaining time is value - (Progress + seconds since timeMark). For example,
					// value 600, Progress 100, Time.time 250 and timeMark 200 give 600 - 150 =
					// 450. If the result is 0 or less, the button is shown immediately.
					double time = vo.value - (vo.Progress + Time.time - vo.timeMark);
					if (!vo.isComplete && time > 0)
					{
						timeLabel.gameObject.SetActive(true);
						if (ticks == null) ticks = timeLabel.gameObject.AddComponent<HKSimpleTimer>();
						timeLabel.color = new Color(103f / 255, 8f / 255, 30f / 255);
						ticks.label = timeLabel;
						ticks.onTimeOut = OnTimeOut;
						ticks.onTimeUpdate = OnTimeUpdate;
						ticks.Begin(time, true, 0d); // ends at 0, so onTimeOut fires once and the timer stops
					}
					else getBtn.gameObject.SetActive(true);
				}
				else
				{
					// In styles other than 1 and 3, the button appears once Progress reaches
					// value; otherwise "未完成" is shown.
					if (vo.Progress >= vo.value) getBtn.gameObject.SetActive(true);
					else
					{
						stateLabel.gameObject.SetActive(true);
						stateLabel.color = new Color(103f / 255, 8f / 255, 30f / 255);
						stateLabel.text = "未完成";
					}
				}
			}
			else
			{
				stateLabel.color = new Color(126f / 255.0f, 173f / 255.0f, 184f / 255.0f);
				stateLabel.gameObject.SetActive(true);
				stateLabel.text = "已完成";
			}
		}
		// Completed rows tint every pooled reward icon black, and all other rows tint them white,
		// hidden views included.
		var color = vo.isComplete ? Color.black : Color.white;
		for (int i = 0; i < cacheItemList.Count; i++)
		{
			cacheItemList[i].qualitySp1.color = color;
			cacheItemList[i].m_iconSprite.color = color;
		}
	}

	/// <summary>
	/// Fills pooled views in list order and instantiates a new one under grid only when the pool is
	/// shorter than the list. New views are named by their index, and views beyond the list length
	/// are hidden. After that it repositions the grid and invalidates a UIWidget, which is added to
	/// this object first if missing.
	/// </summary>
	public void CreateRewardList(List<KeyValuePair<int, int>> _itemListData)
	{
		for (var i = 0; i < _itemListData.Count; i++)
		{
			var _itemData = _itemListData[i];
			HKRewardItem _rewawrdItem = null;
			if (i < cacheItemList.Count)
			{
				_rewawrdItem = cacheItemList[i];
			}
			else
			{
				GameObject _go = Instantiate(taskRewardItemPrefab);
				_go.transform.parent = grid.transform;
				_go.transform.localPosition = Vector3.zero;
				_go.transform.localScale = Vector3.one;
				_go.name = i + string.Empty;
				_rewawrdItem = _go.GetComponent<HKRewardItem>();
				cacheItemList.Add(_rewawrdItem);
			}

			_rewawrdItem.SetShowInfo(_itemData.Key, _itemData.Value, false);
			_rewawrdItem.gameObject.SetActive(true);
		}

		if (_itemListData.Count < cacheItemList.Count)
		{
			for (var i = _itemListData.Count; i < cacheItemList.Count; i++)
			{
				cacheItemList[i].gameObject.SetActive(false);
			}
		}

		grid.Reposition();

		var _uiWidget = gameObject.GetComponent<UIWidget>();
		if (_uiWidget == null)
		{
			_uiWidget = gameObject.AddComponent<UIWidget>();
		}

		if (_uiWidget != null)
		{
			_uiWidget.Invalidate(true);
		}
	}

	/// <summary>
	/// The timer's timeout shows getBtn and asks the city manager to recheck its activity tip.
	/// </summary>
	private void OnTimeOut(double time)
	{
		timeLabel.gameObject.SetActive(false);
		getBtn.gameObject.SetActive(true);
		HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckActivityShowTip();
	}

	/// <summary>
	/// Covers the case where an update already reports 0 or less. Besides what OnTimeOut does, it
	/// also refreshes the activity data.
	/// </summary>
	private void OnTimeUpdate(double time)
	{
		if (time <= 0)
		{
			timeLabel.gameObject.SetActive(false);
			getBtn.gameObject.SetActive(true);
			HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().RefreshData();
			HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckActivityShowTip();
		}
	}

	public delegate void OnGetRewardDelegate(HKWelfareData _item);
}
