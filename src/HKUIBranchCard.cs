/*
 * Card for one branch instance. SetData fills in names, entry counts, the quick-clear price,
 * rewards and the level lock from a BranchInstanceData, and keeps that data for the two button
 * handlers. onEnterClick passes it to HKBranchInstanceManager.ReqEnter, while QuickAttack runs a
 * chain of checks before a confirm dialog whose yes answer sends the quick-clear request. When a
 * quick clear is too expensive, the recharge path is offered instead.
 */
using System;
using UnityEngine;

public class HKUIBranchCard : MonoBehaviour
{
	public UISprite IconUiSprite;
	
	public UILabel Name;
	
	public UILabel Type;
	
	/// <summary>
	/// Indexed 0 to 4 by SetData: entries, exp, gold, physical cost and required level.
	/// </summary>
	public HKUIKeyValueUnit[] Infos;
	
	/// <summary>
	/// SetData fills exactly four reward slots, so at least four entries are needed.
	/// </summary>
	public HKMaterialItem[] Items;
	
	public HKUIButton EnterButton;
	
	public HKUIButton QuickAttackButton;
	
	public UILabel m_quickAttackCostDiamondLabel;
	
	public UIGrid ItemRoot;
	
	private HKBranchInstanceDefine.BranchInstanceData Data;
	
	public void SetData(HKBranchInstanceDefine.BranchInstanceData _data)
	{
		this.Data = _data;
		// A null record hides the whole card and is still stored.
		if (this.Data == null)
		{
			base.gameObject.SetActive(false);
			return;
		}
		this.IconUiSprite.spriteName = this.Data.InstanceModel.instance_icon;
		this.Name.text = this.Data.InstanceModel.instance_name_i18n;
		if (this.Data.InstanceModel.difficulty == 1)
		{
			this.Type.text = "[7EADB8]" + string.Format("【 {0} 】", HKI18NDefine.Translate_19);
		}
		else
		{
			this.Type.text = "[2FDCD6]" + HKI18NDefine.Translate_65;
		}
		// Shows remaining over allowed entries, for example 2 / 3, with NGUI colour codes.
		this.Infos[0].SetValue("[C7E8EF]" + this.Data.SurplusEnterTimes + "[2FDCD6] / [-]" + this.Data.CanEnterTimes);
		HKDebug.Log("aaaaaaa" + this.Data.HasEnterTimes, "g", "HKDEBUG");
		// With no entries left, both buttons are disabled and the price is hidden.
		if (this.Data.SurplusEnterTimes == 0)
		{
			this.EnterButton.SetWorkState(false);
			this.QuickAttackButton.SetWorkState(false);
			this.m_quickAttackCostDiamondLabel.gameObject.SetActive(false);
		}
		else
		{
			this.EnterButton.SetWorkState(true);
			this.QuickAttackButton.SetWorkState(true);
			this.m_quickAttackCostDiamondLabel.gameObject.SetActive(true);
		}
		if (this.m_quickAttackCostDiamondLabel.gameObject.activeSelf)
		{
			string costFormat = string.Empty;
			// Price of the next quick clear, looked up by the count already used plus one; it is
			// coloured differently when the hero's total diamonds fall short.
			int diamondById = HKSingletonMonoBehaviour<HKCountDiamondModelManager>.GetInstance().GetDiamondById(HKBuySpConfirmUI.styleTypeDefine.MoRi, this.Data.HasQuickAttackNum + 1);
			int allDiamond = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.GetAllDiamond();
			if (allDiamond < diamondById)
			{
				costFormat = "[AA1236]{0}[-]";
			}
			else
			{
				costFormat = "[C7E8EF]{0}[-]";
			}
			this.m_quickAttackCostDiamondLabel.text = string.Format(costFormat, diamondById);
		}
		this.Infos[1].SetValue(this.Data.GuanQiaModel.add_exp.ToString());
		this.Infos[2].SetValue(this.Data.GuanQiaModel.add_gold.ToString());
		this.Infos[3].SetValue(this.Data.InstanceModel.cost_physical.ToString());
		// add_goods holds reward entries split by '#', each with '|'-separated fields whose first
		// is the item id: "1001|2#1002|1" fills slots 0 and 1 with items 1001 and 1002 and hides
		// slots 2 and 3.
		string[] rewardEntries = this.Data.GuanQiaModel.add_goods.Split(new char[]
		{
			'#'
		});
		for (int i = 0; i < 4; i++)
		{
			if (i < rewardEntries.Length)
			{
				string[] fields = rewardEntries[i].Split(new char[]
				{
					'|'
				});
				int itemId = -1;
				// A slot whose id does not parse is neither shown nor hidden and keeps its
				// previous state.
				if (int.TryParse(fields[0], out itemId))
				{
					HKItemDataL item;
					HKItemDataBase itemDataById = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(itemId);
					if (itemDataById == null)
					{
						this.Items[i].gameObject.SetActive(false);
					}
					else
					{
						this.Items[i].gameObject.SetActive(true);
						// item is declared inside the loop, so each slot's click handler captures
						// its own item and opens that item's information window.
						item = new HKItemDataL();
						item.itemModel = itemDataById;
						item.itemid = itemId;
						if (itemDataById != null)
						{
							this.Items[i].SetData(item);
						}
						this.Items[i].OnItemClick = delegate(HKMaterialItem x)
						{
							HKUIItemInfomationWindow hKUIItemInfomationWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKUIItemInfomationWindow>(HKUIDefine.WindowType.ItemInfomationWindow, false);
							hKUIItemInfomationWindow.Init(item.itemid);
						};
					}
				}
			}
			else
			{
				this.Items[i].gameObject.SetActive(false);
			}
		}
		// Asks the grid to lay out again now that some slots may have been hidden.
		this.ItemRoot.repositionNow = true;
		// The level lock is applied last, so a locked card hides the buttons and price whatever
		// the entry count set above; Infos[4] then shows the required level.
		if (this.Data.InstanceModel.doom_open_level <= (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level)
		{
			this.IconUiSprite.color = Color.white;
			this.EnterButton.gameObject.SetActive(true);
			this.QuickAttackButton.gameObject.SetActive(true);
			this.Infos[4].gameObject.SetActive(false);
		}
		else
		{
			this.IconUiSprite.color = new Color(0f, 255f, 255f);
			this.EnterButton.gameObject.SetActive(false);
			this.QuickAttackButton.gameObject.SetActive(false);
			this.m_quickAttackCostDiamondLabel.gameObject.SetActive(false);
			this.Infos[3].gameObject.SetActive(false);
			this.Infos[4].SetValue(this.Data.InstanceModel.doom_open_level.ToString());
			this.Infos[4].gameObject.SetActive(true);
		}
	}
	
	public void onEnterClick()
	{
		HKSingletonMonoBehaviour<HKBranchInstanceManager>.GetInstance().ReqEnter(this.Data);
	}
	
	public void QuickAttack()
	{
		// Checks run in order: VIP level, remaining entries, diamonds, then at least six free bag
		// slots; the first failure shows a message or dialog and stops.
		if ((int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.VipLevel < HKGameParam.mrzf_moppingup_vip_level)
		{
			HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("[C7E8EF][2FDCD6]Vip{0}[-]开启快速通关功能[-]", HKGameParam.mrzf_moppingup_vip_level), false);
			return;
		}
		if (this.Data.SurplusEnterTimes <= 0)
		{
			HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("副本进入次数已用完！", false);
			return;
		}
		int diamondById = HKSingletonMonoBehaviour<HKCountDiamondModelManager>.GetInstance().GetDiamondById(HKBuySpConfirmUI.styleTypeDefine.MoRi, this.Data.HasQuickAttackNum + 1);
		int allDiamond = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.GetAllDiamond();
		if (allDiamond < diamondById)
		{
			HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(new Action<bool, object>(this.BuyDiamondDialog), "钻石数量不足,是否充值？", null, "取    消", "确    认", NGUIText.Alignment.Center);
			return;
		}
		int surplusNum = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().GetSurplusNum();
		if (surplusNum < 6)
		{
			HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("背包空间不足，请先清理背包！", false);
			return;
		}
		string message = string.Format("是否消耗[C7E8EF]{0}[-]钻石快速通关[C7E8EF]{1}[-]关卡", diamondById, this.Data.InstanceModel.instance_name_i18n);
		HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(new Action<bool, object>(this.QuickAttackDialog), message, null, "取    消", "确    认", NGUIText.Alignment.Center);
	}
	
	private void BuyDiamondDialog(bool _isYes, object param)
	{
		// Accepting leaves the branch window for the main UI and requests recharge information.
		if (_isYes)
		{
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.BranchInstanceWindow, true);
			HKRequestManager.getInstance().reqRechargeInfo();
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MenuWindow, false);
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainHeroInfo, false);
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainCity, false);
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.TaskProgressWindow, false);
		}
	}
	
	private void QuickAttackDialog(bool _isYes, object param)
	{
		if (_isYes)
		{
			// Sends the instance id and defence config id; no local counts change here.
			HKRequestManager.getInstance().QuickAttackOfMoRi(this.Data.InstanceModel.id, this.Data.InstanceModel.defence_instance_config_id);
		}
	}
}
