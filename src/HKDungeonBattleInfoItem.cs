/*
 * Renders one row of the dungeon battle log and offers revenge on that row's enemy. The list calls
 * OnSetItemData with a battle record, which fills the result, type, description, level, occupation
 * icon and message tag. Revenge costs item 9407. The shop entry for it is requested before the
 * confirmation dialog opens. If the player holds none, a purchase prompt follows; otherwise the
 * shared match record in HKDungeonNetData is rebuilt from this battle and event 1118 is broadcast.
 */
using UnityEngine;

public class HKDungeonBattleInfoItem : BaseListItem
{
	//战绩
	public UILabel m_battleResult;
	//战绩描述
	public UILabel m_battleDesc;
	//战绩类型
	public UILabel m_battlesType;
	//玩家等级
	public UILabel m_playerLevel;
	//职业icon
	public UISprite m_playerIconSprite;
	//挑战按钮
	public UIButton m_attackButton;
	//信息label
	public UILabel m_messageLabel;
	//信息标签类型
	public UISprite m_messageStypeSprite;
	
	
	/// <summary>
	/// Set by InitWithItem and later used by the revenge callback to look the battle record up
	/// again.
	/// </summary>
	private int m_enemyId;
	
	private int m_sordId;
	
	void Awake ()
	{
		
		EventDelegate.Add (m_attackButton.onClick, AttackEnemy);
	}
	
	///<summary>
	///设置列表元素数据
	///</summary>
	public override void OnSetItemData (int index, object obj)
	{
		base.OnSetItemData (index, obj);
		
		// The list supplies each element as object, so it must be an HKDungeonBattleBaseData for
		// this cast to succeed.
		HKDungeonBattleBaseData dungeonBattleBase = (HKDungeonBattleBaseData)obj;
		InitWithItem (dungeonBattleBase);
	}
	//刷新item
	public void InitWithItem (HKDungeonBattleBaseData _dungeonBattleBase)
	{
		
		HKDungeonBattleBaseData dungeonBattleBase = _dungeonBattleBase;
		m_enemyId = dungeonBattleBase.enemyId;
		m_playerLevel.text = dungeonBattleBase.playerLevel.ToString ();
		string battleResult = string.Empty;
		// attackOrDefense 0 is a battle this player started, so success is a win; otherwise the
		// attacker's failure is shown as this player's win.
		if (dungeonBattleBase.attackOrDefense == 0) {
			battleResult = dungeonBattleBase.m_attackSuccess ? string.Format ("[2FDCD6]{0}[-]", HKI18NDefine.Translate_4) : string.Format ("[AA1236]{0}[-]", "失败");
			
		} else {
			battleResult = !dungeonBattleBase.m_attackSuccess ? string.Format ("[2FDCD6]{0}[-]", HKI18NDefine.Translate_4) : string.Format ("[AA1236]{0}[-]", "失败");
		}
		m_battleResult.text = battleResult;
		m_battlesType.text = dungeonBattleBase.attackOrDefense == 0 ? string.Format ("[7eadb8]{0}[-]", "掠夺") : string.Format ("[7eadb8]{0}[-]", HKI18NDefine.Translate_5);
		
		// Case 0 builds the raid wording around the enemy name and coins; every other value uses
		// the defence wording with the enemy name first.
		switch (dungeonBattleBase.attackOrDefense) {
		
		case 0:
			m_battleDesc.text = string.Format ("[7eadb8]{0}[C7E8EF]{1}[-]{2}[2FDCD6]{3}[-]{4}[-]", HKI18NDefine.Translate_72, dungeonBattleBase.enemyName,HKI18NDefine.Translate_73,HKNumberUtil.ItemValueFormat (dungeonBattleBase.m_coin),"金币");
			break;
		default:
			m_battleDesc.text = string.Format ("[C7E8EF]{0}[7eadb8]{1}[-][2FDCD6]{2}[-]{3}[-]", dungeonBattleBase.enemyName,HKI18NDefine.Translate_6, HKNumberUtil.ItemValueFormat (dungeonBattleBase.m_coin), "金币");
			break;
		
		}
		
		string headIconName = HKIconDefine.getHeadIconByOcc (dungeonBattleBase.occupation);
		int messageId = _dungeonBattleBase.battleOfMessageId;
		// A message id of zero or less hides the tag label entirely.
		if (messageId <= 0) {
			m_messageLabel.gameObject.SetActive (false);
		} else {
			m_messageLabel.gameObject.SetActive (true);
			DungeonLabelItem dungeonLabelItem = HKSingletonMonoBehaviour<HKDungeonLabelDataManager>.GetInstance ().GetDunongeLabelItemById (messageId);
			if (dungeonLabelItem != null) {
				string messageTextColor = dungeonLabelItem.label_type == 1 ? "[ff8948]" : "[8fffd1]";
				m_messageLabel.text = string.Format ("{0}{1}[-]", messageTextColor, dungeonLabelItem.label_name_i18n);
				string iconName = dungeonLabelItem.label_type == 1 ? "Icon_Dungeon_Tabs02" : "Icon_Dungeon_Tabs01";
				HKIconManager.SetImage (m_messageStypeSprite, HKAtlasDefine.Dungeon_ICON, iconName, false);
			}
		}
		HKIconManager.SetImage (m_playerIconSprite, HKAtlasDefine.COMMON_ICON, headIconName, false);
		
	}
	//报复玩家
	void AttackEnemy ()
	{
		// Requests the shop entry for item 9407 before confirming, so ShowFuChouLing can find it
		// if a purchase is needed.
		HKRequestManager.getInstance ().ReqShopSingleItem (9407);
		string message = "确认花费1个复仇令攻打玩家吗?";
		HKSingletonMonoBehaviour<HKDialogTools>.GetInstance ().openCommonDialogWindow (MatchPlayer, message, null, "取    消", "确    认", NGUIText.Alignment.Center);
	}
	//报复玩家对话框回调
	void MatchPlayer (bool _isYes, object param)
	{
		
		if (_isYes) {
			//获取复仇令道具数量
			int number = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance ().getCountByItemModelId (9407);
			//判断复仇令数量道具不足						
			if (number == 0) {
				string message = "您当前复仇令不足，是否需要购买？";
				HKSingletonMonoBehaviour<HKDialogTools>.GetInstance ().openCommonDialogWindow (ShowFuChouLing, message, null, "取    消", "确    认", NGUIText.Alignment.Center);
				return;
			}
			// An enemyId of 0 or a missing battle record aborts silently.
			if (m_enemyId == 0) {
				return;
			}
			HKDungeonBattleBaseData data = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance ().GetBattleBaseDataByPlayerId (m_enemyId);
			if (data == null) {
				return;
			}
			// A fresh match record replaces the shared one, so the attack layer shows this enemy
			// instead of the last matched opponent.
			HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance ().m_dungeonMatchData = new HKDungeonMatchData ();
			HKDungeonMatchData match = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance ().m_dungeonMatchData;
			match.enemyId = data.enemyId;
			match.enemyName = data.enemyName;
			match.enemyLevel = data.playerLevel;
			match.dungeonLevel = data.dungeonLevel;
			match.powerValue = data.powerValue;
			match.coinCout = data.canLootGoldCount;
			match.occupation = data.occupation;
			match.messageId = data.messageId;
			match.messageNum = data.messageNum;
			
			// attackType 2 marks a revenge attack; the attack layer hides its rematch button for
			// any value other than 0.
			match.attackType = 2;
			HKEventSystem.getInstance ().broadcastEvent (1118, "Button_Match");
		} else {
			
		}
	}
	//点击弹出复仇令购买界面
	void ShowFuChouLing (bool _isYes, object param)
	{
		
		if (_isYes) {
			
			// If the shop entry is missing the player is told the item cannot be bought; if the
			// window fails to open nothing further happens.
			ShopItemModel sim = HKSingletonMonoBehaviour<HKShopManager>.GetInstance ().GetSingleShopItemModel (9407);
			if (sim != null) {
				
				GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance ().OpenWindow (HKUIDefine.WindowType.ShopBuyItemTips, false);
				if(null != window)
				{
					HKShopBuyItemTips tip = window.GetComponent<HKShopBuyItemTips> ();
					tip.SetData (sim, 1);
					
				}
				
			} else {
				HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance ().sendRoleMsg ("当前商品暂不可购买", false);
			}
			
		} else {
			
		}
	}
	
}
