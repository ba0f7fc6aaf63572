/*
 * Shows the result panel for a quick attack on a branch instance and lets the player start another
 * one. ShowRewardItems fills the labels from the hero data and the instance's remaining entries.
 * It also prices the next attack in diamonds and hands the reward items to SetItems, which
 * rebuilds the showcase grid and only then enables clicks. QuickAttack checks entries, diamonds
 * and bag space before opening a confirm dialog whose callback sends the request; a diamond
 * shortfall instead leads to a dialog that switches to the recharge flow. OnEnable wipes the panel
 * on every activation, so output from a ShowRewardItems call made before the object becomes active
 * would be cleared.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKUIBranchQuiackAttackAward : MonoBehaviour {
	public UnityEngine.GameObject m_closeLayerObject;
	public HKMaterialItem TrueItemPre;
	public HKShowcase showcase;
	public UIButton m_quickAttackButton ;
	public UILabel m_quickAttackCostDiamond;
	public UILabel m_levelLabel;
	public UISprite m_playerIconSprite;
	public UILabel m_playerNameLabel;
	public UILabel m_canEnterNumLabel;
	public UISlider m_expSlider;
	public UILabel m_coinLabel;
	public UILabel m_currentExpLabel;
	public UILabel m_countExpLabel;
	/// <summary>
	/// Gate shared by both click handlers: false from OnEnable until SetItems has finished building
	/// the grid, so the panel can't be confirmed or closed while half filled.
	/// </summary>
	private bool m_canClick = false;
	/// <summary>
	/// Set by the lookup in ShowRewardItems and read later by QuickAttack and the confirm callback,
	/// so both depend on an earlier successful ShowRewardItems.
	/// </summary>
	private HKBranchInstanceDefine.BranchInstanceData m_branchInstanceData;
	/// <summary>
	/// Runs on every activation, clearing labels, slider and grid children so nothing from a
	/// previous reward lingers before ShowRewardItems refills them.
	/// </summary>
	private void OnEnable()
	{
		m_levelLabel.text = string.Empty;
		m_playerNameLabel.text = string.Empty;
		m_canEnterNumLabel.text = string.Empty;
		m_expSlider.value = 0;
		m_coinLabel.text = string.Empty;
		m_currentExpLabel.text = string.Empty;
		m_countExpLabel.text = string.Empty;
		m_canClick = false;
		HKFindTools.DestoryAllChildren(showcase.itemGrid.transform);
	}

	/// <summary>
	/// Handlers are added once in Start rather than in OnEnable, so showing the panel again does
	/// not stack duplicate subscriptions.
	/// </summary>
	void Start () {
        UIEventListener.Get(m_closeLayerObject).onClick += CloseLayer;
		EventDelegate.Add(m_quickAttackButton.onClick,QuickAttack);
	}

	public void ShowRewardItems(HKInstanceQuickAttackReward _attackReward)
	{
		// An instance id missing from the manager's data returns before SetItems, leaving
		// m_canClick false, so both the quick-attack button and the close handler ignore input.
		if(!HKSingletonMonoBehaviour<HKBranchInstanceManager>.GetInstance().Datas.TryGetValue(_attackReward.m_instanceId,out m_branchInstanceData))
		{
			return;
		}
		var heroInfo = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data;
		m_levelLabel.text = heroInfo.level.ToString();
		m_playerNameLabel.text = heroInfo.m_name_i18n;
        string spriteName = HKIconDefine.getHeadIconByOcc(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation);
        HKIconManager.SetImage(m_playerIconSprite, HKAtlasDefine.COMMON_ICON, spriteName, false);
		m_canEnterNumLabel.text = string.Format("[C7E8EF]{0}[2FDCD6]{1}[-][-]",HKI18NDefine.Translate_20+"：",m_branchInstanceData.SurplusEnterTimes);

		m_coinLabel.text = _attackReward.m_coinCount.ToString(); 
		m_currentExpLabel.text = _attackReward.m_expCount.ToString();
		m_countExpLabel.text = string.Format("[C7E8EF]{0}[2FDCD6]{1}[-]{2}[-]",heroInfo.curr_exp,"/",heroInfo.next_level_exp);
		// Multiplying by 1f makes the division floating point; with 30 of 120 experience the
		// slider gets 0.25, where integer division would give 0.
		m_expSlider.value = heroInfo.curr_exp * 1f/heroInfo.next_level_exp;

		List<KeyValuePair<int,int>> itemIdList = _attackReward.m_itemIdList;
		List<HKItemDataL> reward_itemList = new List<HKItemDataL>();
		// Reward entries are item id and count pairs; ids with no item data are skipped, so the
		// grid can show fewer items than the reward lists.
		foreach(var item in itemIdList)
		{
            HKItemDataBase petItemInfo= HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(item.Key);
			if(petItemInfo != null )
			{
				HKItemDataL itemData = new HKItemDataL();
				itemData.itemModelId = item.Key;
				itemData.num = item.Value;
				itemData.grade = (byte)petItemInfo.grade;
                itemData.itemModel = petItemInfo;
				reward_itemList.Add(itemData);
			}
		}
		int enterTimes = m_branchInstanceData.SurplusEnterTimes;
		UILabel btnLabel = this.m_quickAttackButton.GetComponentInChildren<UILabel>();
		// With no entries left the cost label is hidden and the button becomes a plain confirm;
		// QuickAttack then just closes the panel.
		if(enterTimes <= 0)
		{
			m_quickAttackCostDiamond.gameObject.SetActive(false);
			btnLabel.text = "确    认";
		}
		else
		{
			
			m_quickAttackCostDiamond.gameObject.SetActive(true);
			btnLabel.text = "快速通关";
		}
		// Checking activeSelf right after the branch above means the price is only computed when
		// entries remain.
		if(m_quickAttackCostDiamond.gameObject.activeSelf)
		{
			// The price is looked up for the next attack count, so after 2 quick attacks it asks
			// for the cost of attack 3; the cost text is then colored by whether the hero's total
			// diamonds cover it.
			var _iDiamond = HKSingletonMonoBehaviour<HKCountDiamondModelManager>.GetInstance().GetDiamondById(HKBuySpConfirmUI.styleTypeDefine.MoRi,_attackReward.m_quickAttackNum+1);
			var hero_diamond = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.GetAllDiamond();
			string _str;
			if(hero_diamond < _iDiamond)
			{
				_str = "[AA1236]{0}[-]";
			}
			else
			{
				_str = "[2FDCD6]{0}[-]";
			}
			m_quickAttackCostDiamond.text = string.Format(_str,_iDiamond);
		}
		
		SetItems(reward_itemList);
	}

	/// <summary>
	/// Destroys the old grid children and clears the showcase before adding one TrueItemPre copy
	/// per item, named by its index, then starts the showcase and opens the click gate last.
	/// </summary>
	private void SetItems(List<HKItemDataL> _items)
	{	
		HKFindTools.DestoryAllChildren(showcase.itemGrid.transform);

		GameObject item = null;

		HKMaterialItem matItem = null;
		List<GameObject> showItemList = new List<GameObject>();
		showcase.ClearData();

		for (int i = 0; i < _items.Count; i++)
		{
			item = NGUITools.AddChild(showcase.itemGrid.gameObject, TrueItemPre.gameObject);
			item.name = i + string.Empty;
			matItem = item.GetComponent<HKMaterialItem>();
			matItem.SetData(_items[i]);
			showItemList.Add(item);
			// Each item opens the item information window for its own model id when clicked.
			matItem.OnItemClick = delegate(HKMaterialItem x) {
				HKUIItemInfomationWindow itemWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKUIItemInfomationWindow>(HKUIDefine.WindowType.ItemInfomationWindow,false);
                itemWindow.Init(x.data.itemModelId);
			};
			showcase.AddItem(item.GetComponent<UIWidget>());
		}
		showcase.Begin();
		m_canClick = true;

	}

	private void QuickAttack()
	{
		// Ignored until the grid is built, or while the showcase reports a click lock.
		if(!m_canClick || showcase.ClickLock == true) 
		{
			return;
		}
		// The panel is hidden before the remaining checks, so every path past the gate closes it,
		// including the zero-entries confirm and the failure prompts.
		this.gameObject.SetActive(false);
		if(m_branchInstanceData.SurplusEnterTimes <= 0)
		{
			return;
		}

		// Same next-count pricing as ShowRewardItems, but counted from the instance data's
		// HasQuickAttackNum.
		var diamondId = HKSingletonMonoBehaviour<HKCountDiamondModelManager>.GetInstance().GetDiamondById(HKBuySpConfirmUI.styleTypeDefine.MoRi,m_branchInstanceData.HasQuickAttackNum+1);
		var hero_diamond = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.GetAllDiamond();
		if(hero_diamond < diamondId )
		{
			HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(BuyDiamondDialog,"钻石数量不足,是否充值？",null,"取    消","确    认",NGUIText.Alignment.Center);
			return;
		}

		var bagNum = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().GetSurplusNum();
		// At least six free bag slots are required before the confirm dialog is offered.
		if(bagNum < 6) 
		{
			HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("背包空间不足，请先清理背包！", false);
			return;
		}
		var tips = string.Format("是否消耗[C7E8EF]{0}[-]钻石快速通关[C7E8EF]{1}[-]关卡",diamondId,m_branchInstanceData.InstanceModel.instance_name_i18n);
       	HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(QuickAttackDialog,tips,null,"取    消","确    认",NGUIText.Alignment.Center);

	}

	/// <summary>
	/// Confirm callback: on yes it sends the quick-attack request with the instance id and its
	/// defence config id; declining does nothing further.
	/// </summary>
	private void QuickAttackDialog(bool _isYes, object param)
	{
		if (_isYes)
		{
			//扫荡
			HKRequestManager.getInstance().QuickAttackOfMoRi(m_branchInstanceData.InstanceModel.id,m_branchInstanceData.InstanceModel.defence_instance_config_id);
		}
		else
		{
			return;
		}
	}

	/// <summary>
	/// On yes it closes the branch instance window, requests recharge info and reopens the main
	/// city windows: menu, hero info, city and task progress.
	/// </summary>
	private void BuyDiamondDialog(bool _isYes, object param)
	{
		if (_isYes)
		{
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.BranchInstanceWindow, true);
			HKRequestManager.getInstance().reqRechargeInfo();
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MenuWindow, false);//打开菜单
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainHeroInfo, false);//返回主城
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainCity, false);//返回主城
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.TaskProgressWindow, false);//返回主城
		}
		else
		{
			return;
		}
	}

	/// <summary>
	/// Close-layer click handler with the same gate as QuickAttack; it only hides the panel.
	/// </summary>
	private void CloseLayer(GameObject _gameObject)
	{
		if(!m_canClick || showcase.ClickLock == true) 
		{
			
			return;
		}
		this.gameObject.SetActive(false);
	}
}
