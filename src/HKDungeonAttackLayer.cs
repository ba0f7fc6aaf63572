/*
 * Drives the panel that presents the currently matched dungeon opponent and lets the player attack
 * them or pay for a rematch. Every time it is enabled it slides in and fills its labels from the
 * shared HKDungeonNetData match record. Attacking hands the enemy id and attack type to
 * HKDungeonNetData. A rematch first checks the daily limit, then confirms through a dialog, then
 * checks the diamond balance before sending the request. Closing slides the panel out and
 * deactivates it once the slide has had time to finish.
 */
using UnityEngine;
using System.Collections;

public class HKDungeonAttackLayer : MonoBehaviour
{
	public UILabel m_enemyName;
	public UILabel m_powerValue;
	public UILabel m_coinCountLabel;
	public UILabel m_matchDiamondLabel;
	public UILabel m_matchFreeLabel;
	public UILabel m_dungeonNameLabel;
	public UILabel m_playerLevel;
	public UILabel m_messageLabel;
	public UILabel m_messageNumLabel;
	public UISprite m_messageStypeSprite;
	
	public UIButton m_attackButton;
	public UIButton m_matchButton;
	public UIButton m_backGroundButton;
	public UIButton m_closeLayerButton;
	
	public GameObject m_showObject;
	public UISprite m_playerIconSprite;
	
	public UIPanel m_panel;
	/// <summary>
	/// Buttons are wired once in Awake, so re-enabling the panel does not stack extra click
	/// handlers; both the backdrop and the close button return to the same layer.
	/// </summary>
	void Awake ()
	{
	
		EventDelegate.Add(m_attackButton.onClick, AttackPlayer);//攻击玩家
		EventDelegate.Add(m_matchButton.onClick, MatchEnemy);//匹配对手
		EventDelegate.Add(m_backGroundButton.onClick, BackMercenLayer);//返回佣兵部署层
		EventDelegate.Add(m_closeLayerButton.onClick, BackMercenLayer);//返回佣兵部署层
		
	}
	/// <summary>
	/// The backdrop button is re-shown here because BackMercenLayer hides it on the way out.
	/// </summary>
	void OnEnable ()
	{
		m_backGroundButton.gameObject.SetActive (true);
		ShowAction ();
		InitWithLayer ();
		
	}
	//显示动画
	void ShowAction ()
	{
		
		
		// The panel is moved 1000 units off to the right before tweening back to the origin over
		// 0.1 s, so every open plays the same slide-in.
		m_showObject.transform.localPosition = new Vector3 (1000f, 0f, 0f);
		var m_twean = TweenPosition.Begin (m_showObject, 0.1f, Vector3.zero);
		// The third argument registers the callback as one-shot, so it is removed after this tween
		// finishes once.
		EventDelegate.Add (m_twean.onFinished, ActionFinishCallBack, true);
		
	}
	//关闭动画
	void CloseAction ()
	{
		var twean = TweenPosition.Begin (m_showObject, 0.1f, new Vector3 (1000f, 0f, 0f));
		EventDelegate.Add (twean.onFinished, ActionFinishCallBack);
	}
	//刷新覆盖图
	void ActionFinishCallBack ()
	{
		// Invalidates the panel and its children after each slide so the widgets redraw at their
		// final position.
		m_panel.Invalidate (true);
	}
	//刷新匹配消费
	public void RefreshCostMoney ()
	{
		int costDiamond = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance ().m_costDiamond;
		// A positive diamond cost shows the price label; a cost of zero or less switches to the
		// free-count label instead.
		if (costDiamond > 0) {
			m_matchDiamondLabel.gameObject.SetActive (true);
			m_matchFreeLabel.gameObject.SetActive (false);
			m_matchDiamondLabel.text = HKNumberUtil.ItemValueFormat (costDiamond);
		} else {
			m_matchDiamondLabel.gameObject.SetActive (false);
			m_matchFreeLabel.gameObject.SetActive (true);
			int todayMatchNum = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance ().m_todayMatchNum;
			int maxFreeCount = HKSingletonMonoBehaviour<HKCountDiamondModelManager>.GetInstance ().GetDungeonFreeMatchMax ();
			
			// Remaining free matches are max minus used today, for example max 5 with 2 used shows
			// 3/5 in the highlight colour.
			m_matchFreeLabel.text = string.Format ("免费次数[2FDCD6]{0}[-]/[2FDCD6]{1}[-]", maxFreeCount - todayMatchNum, maxFreeCount);
		
		}
	}
	//刷新界面
	public void  InitWithLayer ()
	{
		// If there is no match record the panel keeps whatever it showed before.
		HKDungeonMatchData m_dungeonMatchData = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance ().m_dungeonMatchData;
		if (m_dungeonMatchData != null) {
			RefreshCostMoney ();
		
		
			string m_dungeonName = string.Empty;
			Table_DungeonModel m_dungeonModel = HKSingletonMonoBehaviour<HKDungeonModelManager>.GetInstance ().GetDungeOnModelByLevel (m_dungeonMatchData.dungeonLevel);
			if (m_dungeonModel != null) {
				m_dungeonName = m_dungeonModel.name_i18n;
			}
			m_enemyName.text = m_dungeonMatchData.enemyName;
			m_dungeonNameLabel.text = m_dungeonName + "地牢";
			m_playerLevel.text = m_dungeonMatchData.enemyLevel.ToString ();
			m_powerValue.text = m_dungeonMatchData.powerValue.ToString ();
			m_coinCountLabel.text = HKNumberUtil.ItemValueFormat (m_dungeonMatchData.coinCout);
			string headIconName = HKIconDefine.getHeadIconByOcc (m_dungeonMatchData.occupation);
			HKIconManager.SetImage (m_playerIconSprite, HKAtlasDefine.COMMON_ICON, headIconName, false);
			// Only attackType 0 counts as a normal match; a revenge entry from the battle list
			// sets 2, and the rematch button is hidden for it.
			bool isMatch = m_dungeonMatchData.attackType == 0;
			DungeonLabelItem dungeonLabelItem = HKSingletonMonoBehaviour<HKDungeonLabelDataManager>.GetInstance ().GetDunongeLabelItemById (m_dungeonMatchData.messageId);
			if (dungeonLabelItem != null) {
				// Label type 1 gets the orange text colour and the Tabs02 icon; any other type
				// gets the green colour and Tabs01.
				string messageTextColor = dungeonLabelItem.label_type == 1 ? "[ff8948]" : "[8fffd1]";
				m_messageLabel.text = string.Format ("{0}{1}[-]", messageTextColor, dungeonLabelItem.label_name_i18n);
				m_messageNumLabel.text = string.Format ("[C7E8EF]x{0}[-]", m_dungeonMatchData.messageNum);
				string iconName = dungeonLabelItem.label_type == 1 ? "Icon_Dungeon_Tabs02" : "Icon_Dungeon_Tabs01";
				HKIconManager.SetImage (m_messageStypeSprite, HKAtlasDefine.Dungeon_ICON, iconName, false);
			} else {
				// With no label entry for the message id, the text falls back to a fixed
				// placeholder and the count is cleared.
				m_messageLabel.text = "暂无";
				m_messageNumLabel.text = string.Empty;
			}
			m_matchButton.gameObject.SetActive (isMatch);
		
		
		}
	
	}
	//攻击玩家
	void AttackPlayer ()
	{
		
		HKDungeonMatchData m_dungeonMatchData = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance ().m_dungeonMatchData;
		HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance ().DungeonAttack (m_dungeonMatchData.enemyId, m_dungeonMatchData.attackType);
	}
	//重新匹配对手
	void MatchEnemy ()
	{
		// Once MaxMatch reports the daily limit is reached, a one-button notice is shown and no
		// confirmation dialog opens.
		bool isMaxed = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance ().MaxMatch ();
		if (isMaxed) {
			HKSingletonMonoBehaviour<HKDialogTools>.GetInstance ().openoOneButtonDialogWindow (null, "今日匹配次数已用完", null);
			return;	
		}
		int costDiamond = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance ().m_costDiamond;
		string message = string.Empty;
		if (costDiamond > 0) {
			
			// The paid prompt inserts the formatted diamond cost into a translated template; the
			// free prompt repeats the remaining/max count.
			message = string.Format (HKI18NDefine.Translate_3, HKNumberUtil.ItemValueFormat (costDiamond));
		} else {
			int todayMatchNum = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance ().m_todayMatchNum;
			int maxFreeCount = HKSingletonMonoBehaviour<HKCountDiamondModelManager>.GetInstance ().GetDungeonFreeMatchMax ();
			message = string.Format ("确认匹配玩家吗？\n免费次数[2FDCD6]{0}[-]/[2FDCD6]{1}[-]", maxFreeCount - todayMatchNum, maxFreeCount);
		}
		// The dialog calls MatchPlayer with the player's choice, so the checks and the request
		// happen only after confirmation.
		HKSingletonMonoBehaviour<HKDialogTools>.GetInstance ().openCommonDialogWindow (MatchPlayer, message, null, "取    消", "确    认", NGUIText.Alignment.Center);
	}
	//匹配对手点击回调
	void MatchPlayer (bool _isYes, object param)
	{
		if (_isYes) {
			int costDiamond = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance ().m_costDiamond;
			// The diamond balance is checked only when the match costs something; free matches
			// skip straight to the opponent check.
			if (costDiamond > 0) {
				int HaveDiamond = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance ().Hero.Data.GetAllDiamond ();
				if (HaveDiamond < costDiamond) {
					HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance ().sendRoleMsg ("钻石不足，无法匹配目标！", false);
					return;
				}
			}
			HKDungeonMatchData m_dungeonMatchData = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance ().m_dungeonMatchData;
			// A negative enemyId means no opponent is currently held, so no request is sent.
			if (m_dungeonMatchData.enemyId < 0) {
				HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance ().sendRoleMsg ("暂未匹配到其他玩家", false);
				return;
			
			}
			HKRequestManager.getInstance ().DungeonMatchEnemy ();
		} else {
			
		}
	}
	
	
	//关闭界面
	/// <summary>
	/// 返回佣兵部署层.
	/// </summary>
	public void BackMercenLayer ()
	{
		
		// The slide-out and the backdrop hide start immediately, but deactivation waits in the
		// coroutine until the 0.1 s tween has run.
		CloseAction ();
		m_backGroundButton.gameObject.SetActive (false);
		StartCoroutine (OpenDungeonMenuLayer ());
	}
	/// <summary>
	/// 延时隐藏当前界面
	/// </summary>
	IEnumerator OpenDungeonMenuLayer ()
	{
		
		// The 0.1 s wait matches the close tween duration; deactivating sooner would cut off the
		// slide-out.
		yield return new WaitForSeconds (0.1f);
		gameObject.SetActive (false);
		
	}
}
