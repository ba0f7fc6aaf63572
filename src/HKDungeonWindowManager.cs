/*
 * Runs the main dungeon window. Start wires the buttons, and most go to ClickSomeButton, which
 * passes the clicked GameObject's name to OpenLayer, so button names must match the case strings
 * there. OnOpen is the entry point each time the window opens: it shows the menu and refreshes
 * gold output, hot messages and tip markers from HKDungeonNetData. Matching, battle reports,
 * gathering and player search send requests through HKRequestManager rather than changing the view
 * directly. The item callbacks keep the count label for item model 9406 in step with the
 * inventory.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class HKDungeonWindowManager : HKItemUpdateOrDelWindow,HKGuideCommpant {

	/// <summary>
	/// Fixed label slots that UpdateMessageLabel fills in order. Slots beyond the hot message count
	/// are hidden.
	/// </summary>
	public List<UILabel> m_messageList = new List<UILabel>();//动态消息列表
	//--------------界面工具-----------------
	#region  界面工具
	public GameObject m_menuObject;			// pveCityMenu
	public GameObject m_modelDeployObject;	//模型摆放
	public GameObject m_modelDeployHideObject;	//模型摆放隐藏时候
	public GameObject m_common1_Top;			//top界面
	public GameObject m_rankListObject;		//排行榜
	public GameObject m_scoreListObject;		//进入者排名列表
	public GameObject m_matchPlayerObject;	//匹配玩家
	public GameObject m_findPlayerByNameLayer;
	public GameObject m_upgradeObject;		//升级界面
	public GameObject m_battleInfoObject;		//战报界面
	public GameObject m_mercenInfoObject;		//杂数信息界面
	public GameObject m_mercenListInfoObject;		//杂数列表
	public GameObject m_trapInfoObject;		//陷阱界面
	public GameObject m_closeUpgradeLayer;      //升级界面关闭按钮

	public UIButton m_matchButton;		//匹配按钮
	public GameObject m_upgradeButtonObject;	//升级按钮

	public GameObject m_rankListInfoButton;	//排行榜按钮
	public GameObject m_scoreListButton;//进入者排行榜按钮
	public GameObject m_updateButton;	//升级按钮
	public GameObject m_gatherButton;	//一键采集按钮
	public UIButton m_battleInfoButton;
	public UISlider m_goldOutputSlider;
	public UILabel m_goldOutputCountLabel;
	public UILabel m_goldPerLabel;

	public UIInput m_input;
	public GameObject m_closeFindPlayerByNameLayerButton1;
	public GameObject m_closeFindPlayerByNameLayerButton2;

	public UILabel m_dingweiLingNumLabel;
	public UIButton m_buyDingweiLingButton;
	public GameObject m_attackPlayerByNameButton;
	public GameObject Button_FindPlayerByName;


	#endregion 

	// Use this for initialization
	void Start () {
		//开启排会榜
		UIEventListener.Get(m_rankListInfoButton).onClick += ClickSomeButton;
		//进入者排会榜界面
		UIEventListener.Get(m_scoreListButton).onClick += ClickSomeButton;
		// m_updateButton, m_upgradeButtonObject and m_closeUpgradeLayer share ClickSomeButton, so
		// what each one does depends only on its GameObject name.
		UIEventListener.Get(m_updateButton).onClick += ClickSomeButton;
		//匹配按钮
		EventDelegate.Add(m_matchButton.onClick,MatchEnemy);
		//战报
		EventDelegate.Add(m_battleInfoButton.onClick,GetBattleInfo);
		//开启升级界面
		UIEventListener.Get(m_upgradeButtonObject).onClick += ClickSomeButton;
		UIEventListener.Get(m_closeUpgradeLayer).onClick += ClickSomeButton;
		//一键采集
		EventDelegate.Add(m_buyDingweiLingButton.onClick, ShowBuyItemTips);
		UIEventListener.Get(m_gatherButton).onClick += GatherOfAll;
		//根据玩家姓名查找玩家
		UIEventListener.Get(m_closeFindPlayerByNameLayerButton1).onClick += ShowOrHideFindPlayerByNameLayer;
		UIEventListener.Get(m_closeFindPlayerByNameLayerButton2).onClick += ShowOrHideFindPlayerByNameLayer;
		UIEventListener.Get(m_attackPlayerByNameButton).onClick += ShowOrHideFindPlayerByNameLayer;
		UIEventListener.Get(Button_FindPlayerByName).onClick += ShowOrHideFindPlayerByNameLayer;
	}
	/// <summary>
	/// 打开窗口统一入口（添加引导）
	/// </summary>
	public override void OnOpen()
	{
		// The base opening runs first, then the window registers itself for guides under its full
		// type name.
		base.OnOpen();
		HKGuideManager.GetInstance().Register(this, this.gameObject, this.GetType().FullName);
		HKDungeonNetData.GetInstance().m_changeingScene = false;
		// Resets to the menu view on every open, whichever layer was shown last.
		OpenLayer("Menu");
		RefreshOutputData();
		UpdateMessageLabel();
		UpdateRedPoint();
		// 移除红点监听
		HKMenuButtonTipsManager.GetInstance().RemoveTipsByType(HKModuleDefine.moduleType.Dungeon, null);
	}
	/// <summary>
	/// Refreshs the output data.
	/// </summary>
	public void RefreshOutputData()
	{
		// Both arrays are read at indices 0 to 2. Index 0 is summed into the per-hour figure, and
		// indices 1 and 2 into the current/total pair and the slider. For example, box {10,30,100}
		// and mercenary {5,20,100} give 15 per hour, 50/200 and a slider value of 0.25.
		int[] boxOutPut =  HKDungeonNetData.GetInstance().GetCoinBoxOutputPer();
		int[] mercenOutPut =  HKDungeonNetData.GetInstance().GetMercenOutputPer();
		m_goldOutputCountLabel.text = HKNumberUtil.ItemValueFormat(boxOutPut[1] + mercenOutPut[1]) + "/" + HKNumberUtil.ItemValueFormat(boxOutPut[2]+mercenOutPut[2]);
		m_goldPerLabel.text = string.Format("[7eadb8]{0}{1}[2FDCD6]{2}[7eadb8]{3}[-]",HKI18NDefine.Translate_45 + " ",HKNumberUtil.ItemValueFormat(boxOutPut[0]+mercenOutPut[0]), " / ","小时");
		// Multiplying by 1f forces float division, so a total of zero gives NaN or infinity
		// instead of throwing.
		m_goldOutputSlider.value = (boxOutPut[1] + mercenOutPut[1])*1f / (boxOutPut[2]+mercenOutPut[2]);
	}
	/// <summary>
	/// 打开具体界面
	/// </summary>
	/// <param name="_stringName">按钮名字</param>
	/// 操作button和返回按钮Layer 切换Layer
	public void OpenLayer(string _stringName)
	{
		// Button_Match opens the match overlay on top of the current view without hiding anything.
		// Every other name hides all layers first.
		if("Button_Match" == _stringName)
		{
			m_matchPlayerObject.SetActive(true);
			return;
		}

		HideAllLayer();
		// A name not listed here leaves every layer hidden, menu included, because HideAllLayer
		// has already run.
		switch (_stringName)
		{
			case "Menu":
				m_menuObject.SetActive(true);
				m_common1_Top.SetActive(true);
				m_modelDeployObject.SetActive(true);
				break;
			case "ModelDeploy":
				m_modelDeployObject.SetActive(true);
				m_common1_Top.SetActive(true);
			break;
			case "Button_RankList":
				m_rankListObject.SetActive(true);
				break;
			case "Button_BattleInfo":
				m_common1_Top.SetActive(true);
				m_menuObject.SetActive(true);
				m_battleInfoObject.SetActive(true);
				break;

			case "CheckInfo_Mercen":
				m_mercenInfoObject.SetActive(true);
				break;
			case "Button_ScoreList":
				m_scoreListObject.SetActive(true);
				break;
			case "CheckInfo_Trap":
				m_trapInfoObject.SetActive(true);
				break;
			case "Button_Upgrade":
				m_upgradeObject.SetActive(true);
				break;
			default:
				break;

		}
	}
	/// <summary>
	/// 查找敌人
	/// </summary>
	void MatchEnemy()
	{
		// The daily limit is checked before any cost, so a spent limit shows only the notice
		// dialog.
		bool  isMaxMatch =  HKDungeonNetData.GetInstance().MaxMatch();

		if(isMaxMatch)
		{
			HKDialogTools.GetInstance().openoOneButtonDialogWindow(null,"今日匹配次数已用完",null);
			return;
		}
		int needDiamond =  HKDungeonNetData.GetInstance().m_costDiamond;
		string describe;
		// A positive diamond cost is shown in the prompt. Otherwise the prompt shows remaining
		// free matches as max minus used: 5 allowed with 2 used shows 3/5.
		if(needDiamond >0)
		{
			describe = string.Format(HKI18NDefine.Translate_3,HKNumberUtil.ItemValueFormat(needDiamond));
		}
		else
		{
			int freeCount = HKDungeonNetData.GetInstance().m_todayMatchNum;
			int max = HKCountDiamondModelManager.GetInstance().GetDungeonFreeMatchMax();
			describe = string.Format("确认匹配玩家吗？\n免费次数[2FDCD6]{0}[-]/[2FDCD6]{1}[-]",max - freeCount,max);
		}

		// The dialog calls MatchPlayer with the user's choice.
		HKDialogTools.GetInstance().openCommonDialogWindow(MatchPlayer,describe,null,"取    消","确    认",NGUIText.Alignment.Center);
	}


	/// <summary>
	/// 匹配玩家
	/// </summary>
	void MatchPlayer(bool _isYes, object param)
	{
		if(_isYes)
		{           
			// Both values are read again when the dialog is answered, not reused from MatchEnemy.
			int  diamondNum = HKSpriteManager.GetInstance().Hero.Data.GetAllDiamond();
			int needDiamond =  HKDungeonNetData.GetInstance().m_costDiamond;
			// Too few diamonds shows a tip and sends no request.
			if(diamondNum < needDiamond)
			{
				HKMsgTipsTools.GetInstance().sendRoleMsg(HKI18NDefine.Translate_63, false);
			}
			else
			{
				HKRequestManager.getInstance().DungeonMatchEnemy();
			}
		}
		else
		{

		}
	}
	/// <summary>
	/// 点击UI按钮
	/// </summary>
	void ClickSomeButton(GameObject _clickObject)
	{
		// The clicked object's name is the layer key, so renaming a button in the scene changes
		// which layer it opens.
		string name = _clickObject.name;
		OpenLayer(name);
	}
	/// <summary>
	/// 查看战斗战报信息
	/// </summary>
	void  GetBattleInfo()
	{
		HKRequestManager.getInstance().DungeonBattleData();
	}
	public override void addItem(HKItemDataL itemdata)
	{
		// Only changes to item model 9406 update the label, and the count is re-read from the
		// inventory rather than taken from itemdata.
		if (itemdata.itemModelId == 9406)
		{
			int dingweiLingCount = HKRoleItemManager.GetInstance().getCountByItemModelId(9406);
			m_dingweiLingNumLabel.text = dingweiLingCount.ToString();
		}
	}

	public override void updateItem(HKItemDataL itemdata)
	{
		if (itemdata.itemModelId == 9406)
		{
			int dingweiLingCount = HKRoleItemManager.GetInstance().getCountByItemModelId(9406);
			m_dingweiLingNumLabel.text = dingweiLingCount.ToString();
		}
	}

	public override void removeItem(short delPostion)
	{
		// removeItem gets only a slot position, so the count is re-read on every removal.
		int dingweiLingCount = HKRoleItemManager.GetInstance().getCountByItemModelId(9406);
		m_dingweiLingNumLabel.text = dingweiLingCount.ToString();
	}
	private void ShowBuyItemTips()
	{
		// Nothing opens when the shop has no entry for 9406 or the window fails to open.
		ShopItemModel shopData = HKShopManager.GetInstance().GetSingleShopItemModel(9406);
		if (shopData != null)
		{
			var window = HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.ShopBuyItemTips, false);
			if (null != window)
			{
				var tipsPanel = window.GetComponent<HKShopBuyItemTips>();
				tipsPanel.ShowTipInDungeon();
				tipsPanel.SetData(shopData, 1);
			}
		}
	}

	private void ShowOrHideFindPlayerByNameLayer(GameObject _gameObject)
	{
		string _stringName = _gameObject.name;
		switch (_stringName)
		{

		case "Button_Close":
			
				{
					m_findPlayerByNameLayer.SetActive(false);
				}
				break;
		case "Button_Confirm":
				{
					int dingweiLingCount = HKRoleItemManager.GetInstance().getCountByItemModelId(9406);
					// With none of item 9406, the buy tips open instead and the search text is not
					// sent.
					if (dingweiLingCount == 0)
					{
						ShowBuyItemTips();
						return;
					}
					// The input text is sent as the search key as typed.
					string key = m_input.value;
					HKRequestManager.getInstance().DungeonSreachByPlayerName(key);
				}
				break;
		case "Sprite_BackGround":
			{
				m_findPlayerByNameLayer.SetActive(false);
			}
			break;
		case "Button_FindPlayerByName":
				{
					// Opening the layer refreshes the count label and requests the shop entry for
					// 9406, the item ShowBuyItemTips looks up.
					int dingweiLingCount = HKRoleItemManager.GetInstance().getCountByItemModelId(9406);
					m_dingweiLingNumLabel.text = dingweiLingCount.ToString();
					HKRequestManager.getInstance().ReqShopSingleItem(9406);
					m_findPlayerByNameLayer.SetActive(true);
				}
				break;
		default:
				break;

		}
	}
	/// <summary>
	/// Hides all layer.
	/// </summary>
	public void HideAllLayer()
	{
		// Only these ten layers are reset. m_findPlayerByNameLayer, m_mercenListInfoObject and
		// m_modelDeployHideObject keep their state.
		m_menuObject.SetActive(false);
		m_modelDeployObject.SetActive(false);
		m_common1_Top.SetActive(false);
		m_rankListObject.SetActive(false);
		m_matchPlayerObject.SetActive(false);
		m_upgradeObject.SetActive(false);
		m_battleInfoObject.SetActive(false);
		m_mercenInfoObject.SetActive(false);
		m_trapInfoObject.SetActive(false);
		m_scoreListObject.SetActive(false);
	}

	#region 引导
	public void MercenArrangeGuide()
	{
		// Expects both task ids to resolve to task models.
		Table_TaskNovice tableTaskNovice1 =  HKTaskNoviceDataManager.GetInstance().GeTaskNoviceModelById(HKTaskNoviceDataManager.GetInstance().m_DungeonGuideId);
		Table_TaskNovice tableTaskNovice2 =  HKTaskNoviceDataManager.GetInstance().GeTaskNoviceModelById(HKTaskNoviceDataManager.GetInstance().m_DungeonMercenArrangeTaskId);
		if(tableTaskNovice2.m_taskState == Table_TaskNovice.TaskNoviceState.ToDo)
		{
			if(tableTaskNovice1.m_taskState == Table_TaskNovice.TaskNoviceState.NoGetReward ||  tableTaskNovice1.m_taskState == Table_TaskNovice.TaskNoviceState.Finish)
			{
				HKTaskNoviceDataManager.GetInstance().WantGuideTaskNovice(tableTaskNovice2.id);
				HKGuideManager.GetInstance().StartGuide(1);
			}
		}
	}
	#endregion

	public void UpdateMessageLabel()
	{
		// Each entry pairs a label id (Key) with a count (Value). Entries past the number of label
		// slots are not shown.
		List<KeyValuePair<int ,int>> messageList = HKDungeonNetData.GetInstance().m_hotMessageList;

		for (int i = 0; i < m_messageList.Count; i++) 
		{
			UILabel label  = m_messageList[i];
			if(i < messageList.Count)
			{
				DungeonLabelItem item = HKDungeonLabelDataManager.GetInstance().GetDunongeLabelItemById(messageList[i].Key);
				if(item != null)
				{
					label.gameObject.SetActive(true);

					// label_type 1 picks one colour and tab icon, and any other value picks the
					// other pair.
					string color = item.label_type == 1 ? "[ff8948]": "[8fffd1]";
					label.text = string.Format("{0}{1}[-]",color,item.label_name_i18n);

					// Each slot needs a child named Label_MessageNum, which shows the count as x
					// followed by the value, e.g. x12.
					UILabel heatLabel = label.transform.FindChild("Label_MessageNum").GetComponent<UILabel>();
					heatLabel.text = string.Format("[C7E8EF]x{0}[-]",messageList[i].Value);

					UISprite iconSprite = label.GetComponentInChildren<UISprite>();
					if(iconSprite != null)
					{
						string icon =  item.label_type == 1 ? "Icon_Dungeon_Tabs02" : "Icon_Dungeon_Tabs01";
						HKIconManager.SetImage(iconSprite,HKAtlasDefine.Dungeon_ICON,icon,false);
					}
				}
				else
				{
					// An unknown label id hides its slot, leaving a gap rather than moving later
					// messages up.
					label.gameObject.SetActive(false);
				}
			}
			else
			{
				label.gameObject.SetActive(false);
			}
		}
	}

	#region 界面按钮和动态消息的红点
	public void UpdateRedPoint()
	{
		// Tip markers on the upgrade and gather buttons follow the shared net data checks.
		m_updateButton.GetComponent<HKUIButton>().IsShowTips = HKDungeonNetData.GetInstance().CanUpgrade();
		m_gatherButton.GetComponent<HKUIButton>().IsShowTips = HKDungeonNetData.GetInstance().CanGatherAllRoom();
	}
	#endregion
    #region 一键采集
	void GatherOfAll(GameObject _gameObject)
	{
		// Sends the gather-all request; the output display is not refreshed here.
		HKRequestManager.getInstance().DungeonGatherAllOfRoom();
	}
	#endregion

	#region 引导接口
	/// <summary>
	/// HKGuideCommpant members that take no action in this window.
	/// </summary>
	public void GuideProgress(HKGuideBaseData _baseData)
	{

	}

	public void GuideClear()
	{
		
	}
	#endregion

}
