/*
 * Guild altar window: shows guild level and experience, a daily gift progress bar with one marker
 * item per gift tier, the donation items, and a popup listing one gift's rewards with a receive
 * button. OnOpen calls SetData, which refreshes the header and markers through ShowMessForOnEnable
 * and then the donation items. Clicking a marker stores it in showProgressItem and fills the
 * popup. The receive button and SetBtnReceiveClick later read that stored marker. Reward entries
 * in the popup are pooled in guildAltarGiftItemList and reused each time it is filled.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKGuildAltarWindow : HKUIWindowBase
{
    public UIButton m_backButton;

	public UISprite spriteIcon;
	public UILabel labelLV;
	public UILabel labelExp;
	public UISlider silderExpProgress;
	public UILabel labelGuildMoney;

	public UISlider silderProgress;
	public HKGuildAltarProgressItem[] itemProgress;

	public HKGuildAltarDetailItem[] guildAltarDeatilItems;

	public GameObject itemtips;
	public UILabel itemtipsLabelName;
	public UIButton btnReceive;
	public UIGrid itemtipsGrid;
    public GameObject itemtipsClose;
    public GameObject guildAltarGiftPre;

	/// <summary>
	/// Grows only when a gift needs more entries than exist. Spare entries are hidden, not
	/// destroyed.
	/// </summary>
	List<GuildAltarGiftItem> guildAltarGiftItemList = new List<GuildAltarGiftItem>();
	/// <summary>
	/// Keeps pointing at the last clicked marker after the popup closes.
	/// </summary>
	private HKGuildAltarProgressItem showProgressItem = null;
	/// <summary>
	/// One shared effect, moved under whichever marker ShowChestOpenParticle matches.
	/// </summary>
	public ParticleSystem chestOpenParticle = null;

	/// <summary>
	/// Handlers are added once here, so every inspector array and button must already be assigned.
	/// </summary>
	void Start()
	{
		EventDelegate.Add(m_backButton.onClick, OnBtnClick);
        EventDelegate.Add(btnReceive.onClick, OnBtnClick);
        UIEventListener.Get(itemtipsClose).onClick += OnItemTipsClose;

		for(int i = 0; i<guildAltarDeatilItems.Length; i++)
		{
			guildAltarDeatilItems[i].OnDonationClick += OnDonationClick;
		}

		for(int j = 0, m = itemProgress.Length; j < m; j++)
		{
			UIEventListener.Get(itemProgress[j].gameObject).onClick += OnItemProgressClick;
		}
	}


    public override void OnOpen()
    {
	    SetData();
    }


    public override void OnClose()
    {
		for(int i = 0; i < itemProgress.Length; i++)
		{
			itemProgress[i].CloseWin();
		}

        base.OnClose();
    }

	private void OnBtnClick()
	{
		UIButton btn = UIButton.current;
		if(btn == m_backButton)
		{
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(chestOpenParticle, false,false);
			CloseTips();
			HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().CloseFirstLevelWin(HKUIDefine.WindowType.GuildAltarWindow);
		}
		else if(btn == btnReceive)
		{
			// Sends the receive request only when the selected marker reports currIsReceive.
			// Otherwise the click does nothing.
			if(showProgressItem != null )
			{
				if(showProgressItem.currIsReceive)
				{
					HKRequestManager.getInstance().GuildReceiveAltarGift(showProgressItem.currModel.id);
				}
			}
		}
	}

	public void ShowMessForOnEnable()
	{
		labelGuildMoney.text = HKNumberUtil.ItemValueFormat((int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.guildDonation) ;
        int curExp = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().currExp;
        int tolalExp = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().CurrGuildUpModel.next_level_exp;
		HKIconManager.SetImage(spriteIcon,HKAtlasDefine.COMMON_ICON,HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().GetCurrGuildIcon());
		labelLV.text = string.Format("[7eadb8]Lv.[C6E7EC]{0}", HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().grade);
		// A next-level requirement of 0 is treated as max level: the label shows "MAX" and the
		// slider is filled, which also avoids dividing by zero. Example: 300 of 1200 gives a
		// slider value of 0.25.
		labelExp.text = string.Format("[c7e8ef]{0}[2fdcd6]/[-]{1}", curExp, tolalExp == 0 ? "MAX" : tolalExp.ToString());
		silderExpProgress.value = tolalExp == 0 ? 1f : ((float)curExp  / (float)tolalExp);

		List<Table_GuildExpGiftModel> modelList = HKSingletonMonoBehaviour<HKGuildExpGiftManager>.GetInstance().GetGuildExpGiftAll();
        if(modelList == null){
            HKDebug.Error("公会礼包表无数据");
            return ;
        }

		// Progress is normalised by the daily maximum, so the marker positions below line up with
		// it.
		silderProgress.value = (float)HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().altarGiftPorgress / (float)HKGameParam.guild_day_exp_max;
		HKGuildAltarProgressItem currItem ;
		int length = silderProgress.backgroundWidget.width;
		for(int i = 0, m = itemProgress.Length; i < m; i++)
		{
			currItem = itemProgress[i];
            // Markers beyond the number of table rows are left as they were.
            if(modelList.Count > i)
            {
                // The x position is the gift threshold's share of the daily maximum times the bar
                // width. Example: threshold 50, maximum 200 and width 400 give x = 100.
                currItem.transform.localPosition = new Vector3((float) modelList[i].need_value / (float) HKGameParam.guild_day_exp_max * length,currItem.transform.localPosition.y,0);
                // The third argument tells the marker whether this gift id is already in the
                // claimed list.
                currItem.SetData(HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().altarGiftPorgress,modelList[i].need_value,HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildAltarGetGift.Contains(modelList[i].id),modelList[i]);
            }
		}

		CloseTips();
	}

	public void SetData()
	{
		ShowMessForOnEnable();
		SetGuildAltarDeatilItem();
	}

	private void SetGuildAltarDeatilItem()
	{
		Table_GuildUpModel currModel = HKSingletonMonoBehaviour<HKGuildUpManager>.GetInstance().GetGuildUp(HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().grade);
		for(int i = 0; i < guildAltarDeatilItems.Length; i++)
		{
			guildAltarDeatilItems[i].SetData(currModel);
		}
	}

	private void OnDonationClick(int _type, Table_GuildUpModel model)
	{
		// The remaining-count lookup takes _type minus 1, while the coin check and the request
		// take _type unchanged. Type 1 is reported as gold and any other type as diamonds.
		if(HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().GetGuildAltarLastNum(_type-1) <= 0)
		{
			HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("捐献次数不足");
			return;
		}
		if(!HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().VerifyDonationCoin(_type, model))
		{
			HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("{0}数量不足", _type == 1 ? "金币" : "钻石"));
			return;
		}
		HKRequestManager.getInstance().GuildDonation(_type);
	}

	/// <summary>
	/// Refreshes only the donation currency label and the donation items, not the level or the
	/// markers.
	/// </summary>
	public void OnPropertyDefineChange()
	{
		labelGuildMoney.text = HKNumberUtil.ItemValueFormat((int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.guildDonation) ;
		SetGuildAltarDeatilItem();
	}

	/// <summary>
	/// Hiding turns every marker's particle off. Showing turns it on only for markers whose gift
	/// can be received.
	/// </summary>
	private void ChangeItemProgressParticle(bool isShow)
	{
		for(int i = 0, m = itemProgress.Length; i<m; i ++)
		{
			if(!isShow)
			{
				itemProgress[i].SetParticleState(isShow);
			}else
			{
				itemProgress[i].SetParticleState(itemProgress[i].currIsReceive);
			}
		}

	}
	private void CloseTips()
	{
		itemtips.SetActive(false);
		ChangeItemProgressParticle(true);
	}

	private void OnItemProgressClick(GameObject go)
	{
		HKGuildAltarProgressItem item = go.GetComponent<HKGuildAltarProgressItem>();
		if(item == null){
			return;
		}

		showProgressItem = item;
		SetItemTipsData(item.currModel);
	}

	/// <summary>
	/// Only active markers are checked, and the first one whose gift id matches gets the effect. If
	/// none matches, nothing plays.
	/// </summary>
	public void ShowChestOpenParticle(int id)
	{
		HKGuildAltarProgressItem item;

		for(int i = 0, m = itemProgress.Length; i < m; i++)
		{
			item = itemProgress[i];
			if(item.gameObject.activeInHierarchy)
			{
				if(item.currModel.id == id)
				{
					chestOpenParticle.transform.parent = item.particleParentObj.transform;
					// Centres the effect on the marker but keeps its own depth.
					chestOpenParticle.transform.localPosition = new Vector3(0,0, chestOpenParticle.transform.localPosition.z);
					chestOpenParticle.transform.localScale = Vector3.one;
					HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(chestOpenParticle, true, false);
					return;
				}
			}
		}
	}

	public void SetBtnReceiveClick()
	{
		bool flg = (showProgressItem != null && showProgressItem.currIsReceive);
		CommonTools.SetBtnState(btnReceive, flg);
	}

	public void SetItemTipsData(Table_GuildExpGiftModel _model)
	{
		// Sets the button state first, then hides marker particles while the popup is open.
		SetBtnReceiveClick();
		ChangeItemProgressParticle(false);
		itemtips.SetActive(true);
		//奖励
		itemtipsLabelName.text = _model.name_box_i18n;

		Dictionary<string, string> prizeItemDictionary = PraseGoodItem(_model);
		int index = 0;
		GuildAltarGiftItem giftItem;
		foreach(KeyValuePair<string, string> kv in prizeItemDictionary)
		{
			if(guildAltarGiftItemList.Count > index)
			{
				giftItem = guildAltarGiftItemList[index];
			}else
			{
				GameObject icon = Instantiate(guildAltarGiftPre);
				giftItem = icon.GetComponent<GuildAltarGiftItem>();
				giftItem.transform.parent = itemtipsGrid.transform;
				giftItem.transform.localPosition = Vector3.zero;
				giftItem.transform.localScale = Vector3.one;
				guildAltarGiftItemList.Add(giftItem);
				// The click handler is attached only when an entry is created, so reused entries
				// never collect duplicate handlers.
				UIEventListener.Get(icon).onClick += OnItemClick;
			}
			giftItem.gameObject.SetActive(true);
			giftItem.name = index.ToString();
			giftItem.SetData(kv.Key, kv.Value);
			index ++;
		}
		// Hides pooled entries left over from a gift that had more rewards.
		if (guildAltarGiftItemList.Count > prizeItemDictionary.Count)
		{
			for (int t = prizeItemDictionary.Count, count = guildAltarGiftItemList.Count; t < count; t++)
			{
				guildAltarGiftItemList[t].gameObject.SetActive(false);
			}
		}
		itemtipsGrid.Reposition();


	}

    private void OnItemClick(GameObject go)
    {
		GuildAltarGiftItem item = go.GetComponent<GuildAltarGiftItem>();
		// Ids of 0 or less open no item tips.
		if(item.itemDataId > 0)
		{
			CommonTools.ShowItemTips(item.itemDataId);
		}
    }


    public void OnItemTipsClose(GameObject go)
    {
        // Ignores clicks from any object other than the close control.
        if (go == itemtipsClose)
        {
            CloseTips();
        }
    }

	/// <summary>
	/// Turns add_goods into a map from each key to a display count. Entries are split on '#', then
	/// on '|'. Example: "1,100|20000#2,7|5" gives {"1,100": "2万", "2,7": "5"}. A repeated key, an
	/// entry without '|' or a non-numeric count throws.
	/// </summary>
	private Dictionary<string, string> PraseGoodItem(Table_GuildExpGiftModel _model)
	{
        var dic=new Dictionary<string, string>();
        var goods=_model.add_goods;
        if(string.IsNullOrEmpty(goods))
        {
            return dic;
        }

        var items=goods.Split('#');//类型,id|数量
        foreach(var it in items)
        {
            var infos=it.Split('|');
            dic.Add(infos[0],SetNum(int.Parse(infos[1])));
        }

        return dic;
	}

	private string SetNum(int itemNun)
	{
		string returnstr = itemNun.ToString();
		// Integer division drops the remainder, so 25999 shows as "2万" and values under 10000 show
		// unchanged.
		if(itemNun >= 10000)
		{
			returnstr = itemNun/10000 + "万";
		}

		return returnstr;
	}

	/// <summary>
	/// Refreshes only the icon, leaving the rest of the header as it is.
	/// </summary>
	public void ChangeGuildIcon()
	{
		HKIconManager.SetImage(spriteIcon,HKAtlasDefine.COMMON_ICON,HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().GetCurrGuildIcon());//显示图标
	}
}
