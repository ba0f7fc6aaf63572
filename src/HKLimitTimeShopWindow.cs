/*
 * Shows the limited-time shop. On open it starts a once-a-second countdown of the time the
 * activity has left and asks the server for the shop list, which SetData later turns into a pooled
 * list of item views. Clicking an item icon opens the item info window, and clicking buy opens the
 * shared purchase dialog. After a purchase, ChangeItemByBuy pushes the new remaining count into
 * the open dialog and into the matching item view. OnClose stops the countdown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 限时商店ui
/// </summary>
public class HKLimitTimeShopWindow : HKUIWindowBase
{
	public UIButton closeBtn;
	public UIGrid item_grid;
	public UISlider slider;
	public UILabel tipLabel;

	public UISprite bottom_space_Sp;

	public GameObject itemPrefab;

	/// <summary>
	/// Pool of item views that SetData grows on demand and never shrinks; entries past the current
	/// data count are hidden, not destroyed.
	/// </summary>
	private List<HKShopItem> cacheItemList = new List<HKShopItem>();

	public HKShopBuyItemTips shopBuyItemTips;

	/// <summary>
	/// 更新通知时的数据
	/// </summary>
	private List<ShopItemModel> dataList;

	/// <summary>
	/// 有效期时间
	/// </summary>
	private HKSimpleTicks validityTicks;
	/// <summary>
	/// Time.time when SetTime started the countdown; UpdatePassTime measures elapsed time from
	/// here.
	/// </summary>
	private float lastTime;
	/// <summary>
	/// Seconds that were left at that moment, as passed to SetTime.
	/// </summary>
	private float totalTime;

	void Awake()
	{
		EventDelegate.Add(closeBtn.onClick, OnWinClose);
        SetShopTipsWin();
	}

	/// <summary>
	/// 关闭win,并关闭商店
	/// </summary>
	void OnWinClose()
	{
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.LimitTimeShopWindow);
	}

	public override void OnOpen()
	{
        base.OnOpen();
		// Remaining seconds are the validity length minus the time since the data manager's mark;
		// e.g. validity 7200, mark 100 and now 700 give 6600.
		SetTime(HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().limitTimeShopValidityTime -(Time.time-HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().limitTimeShopTimeMark));
		HKRequestManager.getInstance().GetShopList(1, (int)HKShopDefine.SHOP_LIMITTIME, 0);
	}

	public override void OnClose()
	{
		base.OnClose();
		// Stops the repeating countdown started by SetTime so it does not keep running while the
		// window is closed.
		CancelInvoke("UpdatePassTime");
    }

    /// <summary>
    /// 设置买赏品tips
    /// </summary>
    public void SetShopTipsWin()
    {
        // The tips window is looked up only once; BuyShopGoods may later replace it with the
        // window returned by OpenWindow.
        if (shopBuyItemTips != null)
        {
            return;
        }
        GameObject shopBuyItemTipsObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.ShopBuyItemTips, true);
        shopBuyItemTips = shopBuyItemTipsObj.GetComponent<HKShopBuyItemTips>();
    }
	
	/// <summary>
	/// 设置道具数据
	/// </summary>
	public void SetData(List<ShopItemModel> _dataList)
	{
		dataList = _dataList;
		HKShopItem lastItem = null;

		// Cached views are reused by index, and a new one is instantiated only when the data list
		// is longer than the pool, so the click handlers are attached once per view, at creation.
		for (int i = 0; i < dataList.Count; ++i)
		{
			ShopItemModel model = dataList [i];
			HKShopItem item = null;
			if (i < cacheItemList.Count)
			{
				item = cacheItemList[i];
			}
			else
			{
				GameObject itemObject = Instantiate(itemPrefab);
				itemObject.transform.parent = item_grid.transform;
				itemObject.transform.localScale = Vector3.one;
				item = itemObject.GetComponent<HKShopItem>();
				item.onIconClick += OnIconClick;
				item.OnBuyClick += BuyShopGoods;
				cacheItemList.Add(item);
			}
			item.gameObject.SetActive(true);
			item.name = i + "";

			item.SetData(model);
			lastItem = item;

		}
		if (lastItem != null)
		{
			// The bottom spacer is re-parented under the last filled item, 320 units below it, so
			// it follows the end of the list.
			this.bottom_space_Sp.transform.parent = lastItem.transform;
			this.bottom_space_Sp.transform.localScale = Vector3.one;
			this.bottom_space_Sp.transform.localPosition =  new Vector3(0,-320,0);
		}
		// Hides pooled views beyond the data count; with 5 cached and 3 models, indices 3 and 4
		// are hidden.
		for (int i = dataList.Count, max = cacheItemList.Count; i < max; ++i)
		{
			cacheItemList[i].gameObject.SetActive(false);
		}
		item_grid.repositionNow = true;
	}

	/// <summary>
	/// 按钮时间
	/// </summary>
	/// <param name="_item">传入的Model</param>
	void OnIconClick(HKShopItem _item)
	{
		ShowItemTips(_item.currModel.item_id);
	}

	void ShowItemTips(int m_itemId)
	{
		// Items that CommonTools does not accept for display open no info window.
		if(!CommonTools.IsShowValid(m_itemId))
		{
			return;
		}
		GameObject itemTipsObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ItemInfomationWindow);
		HKUIItemInfomationWindow itemTips = itemTipsObj.GetComponent<HKUIItemInfomationWindow>();
		itemTips.Init(m_itemId);
	}

	/// <summary>
	/// 购买
	/// </summary>
	/// <param name="model">传过来的Model</param>
	void BuyShopGoods(ShopItemModel model)
	{
		GameObject shopItemTipsObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ShopBuyItemTips);
		if (null != shopItemTipsObj)
		{
			shopBuyItemTips = shopItemTipsObj.GetComponent<HKShopBuyItemTips>();
			shopBuyItemTips.SetData(model,(int)HKShopDefine.SHOP_LIMITTIME);
		}
	}

	/// <summary>
	/// 减少购买数量
	/// </summary>
	/// <param name="typeId"></param>
	/// <param name="id">购买的id</param>
	/// <param name="lastNum"></param>
	public void ChangeItemByBuy(int typeId, int id, int lastNum)
	{
		// The dialog is updated only when it is visible and shows the same shop entry id.
		if (shopBuyItemTips != null && shopBuyItemTips.gameObject.activeInHierarchy)
		{
			if (shopBuyItemTips.currModel.id == id)
			{
				shopBuyItemTips.ChangeItemByBuy(lastNum);
			}
		}


		// Only active views are scanned, and the scan stops at the first one with the same id; if
		// none matches, no success message is sent.
		for (int i = 0, max = cacheItemList.Count; i < max; ++i)
		{
			HKShopItem item = cacheItemList[i];
			if (!item.gameObject.activeSelf)
			{
				continue;
			}
			if (item.currModel.id == id)
			{
				//刷新个人限制
				item.currModel.limit_LastNum = lastNum;
				item.ValidateState();
				//更新价格
				if(HKSingletonMonoBehaviour<HKShopManager>.GetInstance().VerifyShopPersonalLimit(item.currModel))
				{
					// Reached only when VerifyShopPersonalLimit accepts the model; the unit price
					// is then read again for a count of one and shown.
					item.currModel.price = HKSingletonMonoBehaviour<HKShopManager>.GetInstance().GetShopModelPrice(item.currModel, 1);
					item.SetPrice();
				}
				HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("购买【{0}】成功!", item.currModel.itemDataBase.name_i18n));
				break;
			}
		}
	}

	/// <summary>
	/// 设置活动过期倒计时
	/// </summary>
	/// <param name="_time">传入的时间</param>
	public void SetTime(float _time)
	{
		lastTime = Time.time;
		totalTime = _time;
		// Calls UpdatePassTime at once and then every second.
		InvokeRepeating("UpdatePassTime",0,1);
	}

	/// <summary>
	/// 显示的过期倒计时倒计时
	/// </summary>
    private void UpdatePassTime()
    {
		// Stops the repeat once the label reference is null or its object has been destroyed.
		if (tipLabel == null)
		{
			CancelInvoke("UpdatePassTime");
			return;
		}

		string timeStr = string.Empty;
		float _nowTime = Time.time - lastTime;
		// Elapsed time is rounded up to whole seconds before it is subtracted; e.g. totalTime 6600
		// with 1.2 s elapsed gives 6598.
		float _time = totalTime - Mathf.CeilToInt(_nowTime);

		// Values under 60 show a fixed text, and larger ones are rounded up to minutes, hours or
		// days; e.g. 6598 s becomes 2 hours and 90000 s becomes 2 days.
		if(_time >=0)
		{
			if (_time < 60)
			{
				timeStr = "少于1分钟";
			}
			else if (_time < 3600)
			{
				timeStr = Mathf.CeilToInt(_time / 60) + "分钟";
			}
			else if (_time < 60 * 60 * 24)
			{
				timeStr = Mathf.CeilToInt(_time / 3600) + "小时";
			}
			else
			{
				timeStr = Mathf.CeilToInt(_time / 3600 / 24) + "天";
			}

			tipLabel.text = "[7eadb8]限时商城活动关闭时间还剩[2fdcd6]" + timeStr;
		}
        else
        {
			// Once the remaining time drops below zero, the label shows expired and the repeat
			// stops.
			tipLabel.text = "过期";
			CancelInvoke("UpdatePassTime");
		}
	}

}
