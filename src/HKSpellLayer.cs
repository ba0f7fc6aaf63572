/*
 * Runs a skill panel: on enable it builds or refreshes one item under the grid for each id in the
 * net data's active spell list, then selects the first entry of m_spellItemList. A click on an
 * item, or that first selection, goes through GetSpellId, which stores the selected object and id
 * and fills the name, cooldown, level, cost and material labels from the current and next upgrade
 * rows. The stored selection drives the upgrade, inlay and item-source buttons and is also copied
 * into the inlay layer. Start registers the panel with the guide manager under its type name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKSpellLayer : MonoBehaviour, HKGuideCommpant
{
	[SerializeField]
	public UIButton m_upgradeButtton;

	[SerializeField]
	public UIButton m_inlaySpellButton;

	[SerializeField]
	public UIButton m_closeFightButtonLayerButton;

	[SerializeField]
	public UIButton m_checkUpgradeInfoButton;

	[SerializeField]
	public UIGrid m_grid;

	[SerializeField]
	public UILabel m_nameLabel;

	[SerializeField]
	public UILabel m_nameTips;

	[SerializeField]
	public UILabel m_disLabel;

	[SerializeField]
	public UILabel m_costLabel;

	[SerializeField]
	public UISprite m_upgradeItemSprite;

	[SerializeField]
	public UILabel m_upgradeItemNumLabel;

	[SerializeField]
	public UILabel m_coolingTime;

	[SerializeField]
	public UISprite m_selectFlagSprite;

	[SerializeField]
	public UISprite m_upgradeButtonSprite;

	[SerializeField]
	public UILabel m_currentLevel;

	[SerializeField]
	public UILabel m_nextLevel;

	[SerializeField]
	public UILabel m_currentLevelDes;

	[SerializeField]
	public UILabel m_nextLevelDes;

	[SerializeField]
	public UISprite m_upgradeBackGround;

	[SerializeField]
	public UISprite m_goldSprite;

	[SerializeField]
	public HKInlaySpellLayer m_fightButtonLayer;

	[SerializeField]
	public GameObject m_layerRight;

	[SerializeField]
	public GameObject m_upgradeObject;

	private GameObject m_selectSpellObject;

	/// <summary>
	/// Maps each spell id to its item; entries persist across enables so CreateSkillItems can reuse
	/// them, and a destroyed item (Unity null) is dropped and rebuilt.
	/// </summary>
	public Dictionary<int, HKSpellItem> m_spellItemDic = new Dictionary<int, HKSpellItem>();

	/// <summary>
	/// -1 means nothing is selected. UpgradeSpell rejects negative ids, while ShowFightButtonLayer
	/// needs a positive id, so an id of 0 blocks only the inlay layer.
	/// </summary>
	private int m_currentSpellId = -1;

	private void Awake()
	{
		// Awake runs once per object, so each button gets these handlers once even though the
		// panel is enabled many times.
		EventDelegate.Add(m_upgradeButtton.onClick, UpgradeSpell);
		EventDelegate.Add(m_inlaySpellButton.onClick, ShowFightButtonLayer);
		EventDelegate.Add(m_closeFightButtonLayerButton.onClick, CloseFightButtonLayer);
		EventDelegate.Add(m_checkUpgradeInfoButton.onClick, CheckUpgradeItemInfo);
	}

	private void Start()
	{
		HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, base.gameObject, GetType().FullName);
	}

	private void OnEnable()
	{
		// Resets the inlay layer to a fixed local position and shows the right-hand detail area
		// each time the panel opens.
		m_fightButtonLayer.transform.localPosition = new Vector3(1418f, -48.35f);
		m_layerRight.SetActive(true);
		m_selectFlagSprite.gameObject.SetActive(false);
		// Items must exist first, because the lookup below indexes m_spellItemDic by the first key
		// of m_spellItemList and throws KeyNotFoundException if that id was not in the active list
		// built here.
		CreateSkillItems();
		// With an empty list nothing is selected, so m_currentSpellId keeps its previous value,
		// which starts at -1.
		if (HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellItemList.Count == 0)
		{
			HKDebug.Log("m_spellItemList.Count = " + HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellItemList.Count);
			return;
		}
		HKDebug.LogBlue("默认选中技能为 " + HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellItemList[0].Key);
		// Selects the first spell by passing its item object to the same handler a click uses.
		GetSpellId(m_spellItemDic[HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellItemList[0].Key].gameObject);
	}

	private void UpgradeSpell()
	{
		HKAudioCommon.playSelected();
		// Checks run in this order: module open, a selection, a next-level row, role level, then
		// materials. Only the level check shows a message when it fails.
		bool isOpen = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.ZhuDongSkillUpgrade, true);
		if (!isOpen)
		{
			return;
		}
		if (m_currentSpellId < 0)
		{
			return;
		}
		HKDebug.Log("升级UpgradeSpell id = " + m_currentSpellId);
		HKSpellItem spellItem = m_selectSpellObject.GetComponent<HKSpellItem>();
		if (spellItem == null)
		{
			return;
		}
		// Uses level + 1 because the upgrade's cost and requirements sit on the target level's
		// row. A null row is shown as max level in GetSpellId.
		HKSkillUpgradeBaseData upgradeInfo = HKSingletonMonoBehaviour<HKSkillUpgradeDataManager>.GetInstance().GetKHkSkillUpgradeInfoById(spellItem.m_spellId, spellItem.m_level + 1);
		if (upgradeInfo == null)
		{
			return;
		}
		int level = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level;
		if (upgradeInfo.study_level > level)
		{
			HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("无法升级！升级要求角色Lv.{0}", upgradeInfo.study_level), false);
			return;
		}
		int countByItemModelId = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(upgradeInfo.study_item_id);
		// Example: with study_item_num 5 and 3 items held, no request is sent and the item source
		// window opens instead. Gold is not checked here; GetSpellId only colours it.
		if (countByItemModelId >= upgradeInfo.study_item_num)
		{
			// Only sends the request. The labels stay as they are until RefreshSpellDes or another
			// selection runs GetSpellId again.
			HKRequestManager.getInstance().SkillUpgrade(m_currentSpellId);
		}
		else
		{
			CheckUpgradeItemInfo();
		}
	}

	private void ShowFightButtonLayer()
	{
		if (m_currentSpellId > 0)
		{
			m_fightButtonLayer.m_currentSpellId = m_currentSpellId;
			m_fightButtonLayer.ShowOrHideLayer(_showOrHide: true);
			m_layerRight.gameObject.SetActive(value: false);
		}
	}

	private void CloseFightButtonLayer()
	{
		m_fightButtonLayer.ShowOrHideLayer(_showOrHide: false);
		// The right-hand area comes back after a 0.15 s timer rather than at once; GetSpellId uses
		// the same delay when it hides the layer.
		vp_Timer.In(0.15f, delegate
		{
			m_layerRight.gameObject.SetActive(value: true);
		});
	}

	/// <summary>
	/// Per id, reuses a live item, rebuilds a destroyed one, or creates a missing one. Items whose
	/// ids have left the list stay in the dictionary and the grid.
	/// </summary>
	public void CreateSkillItems()
	{
		List<int> zhudongSpellList = HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_zhudongSpellList;
		for (int i = 0; i < zhudongSpellList.Count; i++)
		{
			int spellId = zhudongSpellList[i];
			HKSpellItem value;
			if (m_spellItemDic.TryGetValue(spellId, out value))
			{
				if (value == null)
				{
					m_spellItemDic.Remove(spellId);
					// The stale key is removed first because CreateSpellItemObject uses
					// Dictionary.Add, which throws on a duplicate id.
					CreateSpellItemObject(spellId, 100 + i);
				}
				else
				{
					m_spellItemDic[spellId].GetComponent<HKSpellItem>().InitWithItem(spellId);
				}
			}
			else
			{
				CreateSpellItemObject(spellId, 100 + i);
			}
		}
		// The grid must be repositioned after children are added. The inlay key map and red points
		// are then refreshed for the current list.
		m_grid.Reposition();
		m_fightButtonLayer.UpdateKeyMap();
		UpgradeRedPoint();
	}

	private void CreateSpellItemObject(int _spellId, int _index)
	{
		// Loads the item from the Spell prefab path, parents it to the grid with unit scale and
		// zero position, and routes its clicks to GetSpellId.
		GameObject gameObject = HKResLoad.GetInstance().Load("SpellItem", true, AssetBundleType.Prefab, "HKUI/Prefab/Spell", false) as GameObject;
		gameObject.transform.parent = m_grid.transform;
		gameObject.transform.localScale = Vector3.one;
		gameObject.transform.localPosition = Vector3.zero;
		HKSpellItem spellItem = gameObject.GetComponent<HKSpellItem>();
		UIEventListener.Get(gameObject).onClick += GetSpellId;
		spellItem.InitWithItem(_spellId);
		// The name is 100 + index, so "100", "101" and so on stay three digits for the first 900
		// entries and compare in list order as strings.
		spellItem.name = _index.ToString();
		m_spellItemDic.Add(_spellId, spellItem);
	}

	private void GetSpellId(GameObject _gameObject)
	{
		HKAudioCommon.playSelected();
		m_selectSpellObject = _gameObject;
		HKSpellItem spellItem = m_selectSpellObject.GetComponent<HKSpellItem>();
		m_currentSpellId = spellItem.m_spellId;
		// Reads the current-level row for the description; the next-level row is read below for
		// costs.
		HKSkillUpgradeBaseData upgradeInfo = HKSingletonMonoBehaviour<HKSkillUpgradeDataManager>.GetInstance().GetKHkSkillUpgradeInfoById(spellItem.m_spellId, spellItem.m_level);
		HKSpellDataBase spellDataById = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().GetSpellDataById(m_currentSpellId);
		m_nameLabel.text = $"[C7E8EF]{spellDataById.skill_name_i18n}[-]";
		m_nameTips.text = $"[7eadb8]【{spellDataById.tips_i18n}】[-]";
		// Puts the tips label just after the name text by adding the name's printed width to its
		// x. Example: name at x 10 and width 120 puts the tips at x 130.
		Vector3 localPosition = m_nameLabel.transform.localPosition;
		Transform transform = m_nameTips.transform;
		float x = localPosition.x;
		Vector2 printedSize = m_nameLabel.printedSize;
		transform.localPosition = new Vector3(x + printedSize.x, localPosition.y, localPosition.z);
		m_disLabel.text = "[7eadb8]" + upgradeInfo.skill_des_i18n;
		m_coolingTime.text = $"[7eadb8]{HKI18NDefine.Translate_26}[2FDCD6]{spellDataById.cool_time}[-]{"秒"}[-]";
		m_selectFlagSprite.gameObject.SetActive(value: true);
		m_selectFlagSprite.transform.position = m_selectSpellObject.transform.position;
		m_selectFlagSprite.transform.localScale = Vector3.one;
		UpgradeRedPoint();
		// A level above 0 shows the upgrade section. Level 0 shows the unlock level and hides the
		// upgrade and inlay controls.
		if (spellItem.m_level > 0)
		{
			m_upgradeButtton.gameObject.SetActive(value: true);
			m_inlaySpellButton.gameObject.SetActive(value: true);
			m_upgradeObject.SetActive(value: true);
			m_nextLevel.gameObject.SetActive(value: true);
			m_currentLevel.text = $"[7eadb8]{"Lv."}[-][C7E8EF]{spellItem.m_level}[-]";
			m_currentLevelDes.text = "[7eadb8]" + upgradeInfo.effect_i18n + "[-]";
			HKSkillUpgradeBaseData nextUpgradeInfo = HKSingletonMonoBehaviour<HKSkillUpgradeDataManager>.GetInstance().GetKHkSkillUpgradeInfoById(spellItem.m_spellId, spellItem.m_level + 1);
			if (nextUpgradeInfo != null)
			{
				m_costLabel.gameObject.SetActive(value: true);
				string costText = HKNumberUtil.ItemValueFormat_Gold(nextUpgradeInfo.study_mondy, true);
				// The gold cost switches to the AA1236 colour when the hero's gold is below
				// study_mondy.
				costText = ((HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.gold >= nextUpgradeInfo.study_mondy) ? $"[C7E8EF]{costText}[-]" : $"[AA1236]{costText}[-]");
				m_costLabel.text = costText;
				HKItemDataBase itemDataById = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(nextUpgradeInfo.study_item_id);
				if (itemDataById != null)
				{
					m_upgradeItemSprite.gameObject.SetActive(value: true);
					m_upgradeItemSprite.spriteName = itemDataById.icon;
					m_checkUpgradeInfoButton.normalSprite = (m_checkUpgradeInfoButton.hoverSprite = itemDataById.icon);
				}
				m_upgradeItemNumLabel.gameObject.SetActive(value: true);
				int countByItemModelId = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(nextUpgradeInfo.study_item_id);
				// Example: 3 of 5 items held shows 3 in AA1236, then "/5".
				string countText = (countByItemModelId >= nextUpgradeInfo.study_item_num) ? $"[C7E8EF]{countByItemModelId}[-]" : $"[AA1236]{countByItemModelId}[-]";
				m_upgradeItemNumLabel.text = $"[C7E8EF]{countText}[2FDCD6]{"/"}[-]{nextUpgradeInfo.study_item_num}[-]";
				m_upgradeButtton.enabled = true;
				UILabel buttonLabel = m_upgradeButtton.GetComponentInChildren<UILabel>();
				if (buttonLabel != null)
				{
					// When the next row's stage flag is set, the button caption becomes
					// Translate_30 instead of the plain upgrade text.
					buttonLabel.text = ((!nextUpgradeInfo.stage) ? "升   级" : HKI18NDefine.Translate_30);
				}
				m_nextLevel.text = $"[7eadb8]{"Lv."}[-][C7E8EF]{nextUpgradeInfo.level}[-]";
				m_nextLevelDes.text = "[7eadb8]" + nextUpgradeInfo.effect_i18n + " \n(" + HKI18NDefine.Translate_27 + "Lv.[C7E8EF]" + nextUpgradeInfo.study_level + "[-])[-]";
			}
			else
			{
				m_costLabel.gameObject.SetActive(value: false);
				m_upgradeItemSprite.gameObject.SetActive(value: false);
				m_upgradeItemNumLabel.gameObject.SetActive(value: false);
				// At max level the button component is disabled and the cost and material widgets
				// are hidden. The next-level label repeats the current level.
				m_upgradeButtton.enabled = false;
				m_nextLevel.text = $"[7eadb8]{"Lv."}[-][C7E8EF]{spellItem.m_level}[-]";
				m_nextLevelDes.text = "[5B7276]下一级效果：已达到最大等级[-]";
			}
		}
		else
		{
			HKSpellDataBase spellDataById2 = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().GetSpellDataById(m_currentSpellId);
			m_currentLevel.text = "[7eadb8]" + HKI18NDefine.Translate_28 + "Lv.[C7E8EF]" + spellDataById2.unlock_level + "[-]" + HKI18NDefine.Translate_29 + "[-]";
			m_currentLevel.MakePixelPerfect();
			m_currentLevelDes.text = string.Empty;
			m_nextLevel.gameObject.SetActive(value: false);
			m_nextLevelDes.text = string.Empty;
			m_inlaySpellButton.gameObject.SetActive(value: false);
			m_upgradeButtton.gameObject.SetActive(value: false);
			m_upgradeObject.SetActive(value: false);
		}
		// A learned spell passes its id to the inlay layer so its text can refresh. An unlearned
		// one clears the layer's id, hides the layer and re-shows the right side after 0.15 s.
		if (spellItem.m_level > 0)
		{
			m_fightButtonLayer.m_currentSpellId = m_currentSpellId;
			m_fightButtonLayer.RefreshSpellDes();
		}
		else
		{
			m_fightButtonLayer.m_currentSpellId = 0;
			m_fightButtonLayer.ShowOrHideLayer(_showOrHide: false);
			vp_Timer.In(0.15f, delegate
			{
				m_layerRight.gameObject.SetActive(value: true);
			});
		}
	}

	/// <summary>
	/// Re-runs the whole display for the current selection, including the select sound in
	/// GetSpellId. Does nothing before any selection.
	/// </summary>
	public void RefreshSpellDes()
	{
		if (m_selectSpellObject != null)
		{
			GetSpellId(m_selectSpellObject);
		}
	}

	private void CheckUpgradeItemInfo()
	{
		HKSpellItem spellItem = m_selectSpellObject.GetComponent<HKSpellItem>();
		if (spellItem == null)
		{
			return;
		}
		HKSkillUpgradeBaseData upgradeInfo = HKSingletonMonoBehaviour<HKSkillUpgradeDataManager>.GetInstance().GetKHkSkillUpgradeInfoById(spellItem.m_spellId, spellItem.m_level + 1);
		if (upgradeInfo != null)
		{
			int countByItemModelId = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(upgradeInfo.study_item_id);
			GameObject gameObject = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ItemFromWindow, false);
			HKUIItemFromWindow itemFromWindow = gameObject.GetComponent<HKUIItemFromWindow>();
			HKItemDataBase itemDataById = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(upgradeInfo.study_item_id);
			// The window opens in Lack mode unless the held count meets study_item_num. No window
			// opens when there is no next-level row.
			HKUIItemFromWindow.FromType type = HKUIItemFromWindow.FromType.Lack;
			if (countByItemModelId >= upgradeInfo.study_item_num)
			{
				type = HKUIItemFromWindow.FromType.Normal;
			}
			itemFromWindow.Init(itemDataById, HKUIDefine.WindowType.SkillWindow, type);
		}
	}

	public void UpgradeRedPoint()
	{
		// Both red-point flags come from the net data for the current id, which is -1 before the
		// first selection.
		bool isShowTips = HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().TodoWithSpellItem(m_currentSpellId);
		m_upgradeButtton.GetComponent<HKUIButton>().IsShowTips = isShowTips;
		bool isShowTips2 = HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().TodoWithInlaySpellItem(m_currentSpellId);
		m_inlaySpellButton.GetComponent<HKUIButton>().IsShowTips = isShowTips2;
	}

	/// <summary>
	/// Only sequence 1 is handled, and only by logging.
	/// </summary>
	public void GuideProgress(HKGuideBaseData _baseData)
	{
		if (_baseData != null && _baseData.sequence == 1)
		{
			HKDebug.LogOrange("引导第一步。。。。");
		}
	}

	public void GuideClear()
	{
		HKDebug.Log("引导完毕，处理后续事件");
	}

	/// <summary>
	/// Returns the same name Start passes to the guide manager's Register call.
	/// </summary>
	public string GetInstanceName()
	{
		return GetType().FullName;
	}
}
