/*
 * Shows today's dungeon score ranking, lets the player pick another player from it to attack, and
 * opens the score reward panel. Each time the object is enabled it sends a score list request.
 * InitWitySortList is public; it reads the shared score list from HKDungeonNetData, sorts it and
 * fills the list view. Clicking a row stores that row's player id and opens a confirm dialog.
 * MatchPlayer then either offers to buy item 9406 when none is held, or copies the target's score
 * data into a fresh match record and broadcasts event 1118.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKDungeonScoreLayer : MonoBehaviour {
	public AdvenceListContent m_advenList;
	public UILabel m_myselfScoreRankLabel;
	public UIButton m_backButon;//关闭按钮
	public GameObject m_scoreRewardLayer;

	public UIButton m_openScoreRewardButton;
	/// <summary>
	/// Set by SelectAttackDugeon and read by MatchPlayer after the dialog closes; zero means
	/// nothing is selected, and it is reset to zero once a match is started.
	/// </summary>
	private int m_playerId;//选中的玩家Id

	private void OnEnable()
	{
		// Runs on every enable, not only the first, so reopening the layer asks for the list
		// again.
		HKRequestManager.getInstance().DungeonScoreList();
	}
	void Start () {
		EventDelegate.Add(m_backButon.onClick,CloseLayer);
		EventDelegate.Add (m_openScoreRewardButton.onClick,OpenScoreRewardLayer);

		m_advenList.onItemClick += SelectAttackDugeon;
	}
	#region --分数排行
	/// <summary>
	/// 初始化分数排行列表
	/// </summary>
	public void InitWitySortList () {

		List<HKDungeonScoreBaseData> _tempBaseDatas = HKDungeonNetData.GetInstance().m_dungeonScoreDataList;
		// With no list, both the list view and the rank label keep whatever they showed before.
		if (_tempBaseDatas == null) {
			return;
		}
		List<object> _tempObjList = new List<object>();
		// Sorts the shared list in place by ascending toDaySort, so ranks 3, 1, 2 become 1, 2, 3,
		// and any other reader of m_dungeonScoreDataList sees the new order too.
		_tempBaseDatas.Sort(delegate(HKDungeonScoreBaseData _s1, HKDungeonScoreBaseData _s2) {
			return _s1.toDaySort.CompareTo (_s2.toDaySort);
		});
		foreach (HKDungeonScoreBaseData _tempBaseData in _tempBaseDatas) {
			_tempObjList.Add(_tempBaseData);
		}
		m_advenList.setData(_tempObjList);
		RefreshMyselfSort ();
	}
	void RefreshMyselfSort(){
		HKDungeonScoreBaseData _mySelfDungeonScoreData = HKDungeonNetData.GetInstance().GetScoreDataByPlayerId (HKSpriteManager.GetInstance ().Hero.Data.id);
		// -1 marks a player not found in the score data and becomes the not-ranked text below; a
		// real rank is printed as its number.
		int _rank = (_mySelfDungeonScoreData!=null)?_mySelfDungeonScoreData.toDaySort:-1;
		string _strRank = (_rank==-1)?"暂未上榜":_rank.ToString();
		int _powerLevelRank = HKDungeonNetData.GetInstance().m_myselfScoreRankNum;
		string _strTranslate53 = string.Format(HKI18NDefine.Translate_53,_powerLevelRank);
		string _strTranslate54 = string.Format(HKI18NDefine.Translate_54,_strRank);
		string _strTranslate55 = HKI18NDefine.Translate_55; 
		string _strTranslate56 = HKI18NDefine.Translate_56; 

		m_myselfScoreRankLabel.text = _strTranslate53 + _strTranslate54 + _strTranslate55 + _strTranslate56;
	}

	private void SelectAttackDugeon(BaseListItem _baseListItem){
		//发送查询定位令信息
		HKRequestManager.getInstance().ReqShopSingleItem(9406);

		// The double cast compiles for any list item; a row that is not an HKDungeonScoreItem
		// throws here.
		HKDungeonScoreItem _dungeonScoreItem = (HKDungeonScoreItem)(object)_baseListItem;
		m_playerId = _dungeonScoreItem.m_playerId;

		string _message = "确认花费1个定位令攻打玩家吗";

		HKDialogTools.GetInstance().openCommonDialogWindow(MatchPlayer, _message, 
			null, "取    消", "确    认", NGUIText.Alignment.Center);
	}
	/// <summary>
	/// Callback of the confirm dialog. The item count is checked first, so with zero of item 9406
	/// the buy dialog opens even when no target is stored.
	/// </summary>
	private void MatchPlayer(bool _isYes, object param){
		if (_isYes) {
			int _itemCount = HKRoleItemManager.GetInstance().getCountByItemModelId(9406);
			if (_itemCount == 0) {
				string _message = "您当前定位令不足，是否需要购买？";
				HKDialogTools.GetInstance().openCommonDialogWindow(ShowDingWeiLing, _message, 
					null, "取    消", "确    认", NGUIText.Alignment.Center);
				return;
			}
			if (m_playerId == 0) {
				return;
			}
			HKDungeonScoreBaseData _tempDungeonScoreData = HKDungeonNetData.GetInstance().GetScoreDataByPlayerId (m_playerId);
			if (_tempDungeonScoreData == null) {
				return;
			}

			// A new match record replaces the previous one on the shared singleton before fields
			// are copied in, so nothing from an earlier match carries over.
			HKDungeonNetData.GetInstance().m_dungeonMatchData = new HKDungeonMatchData();//初始化
			HKDungeonMatchData _tempMatchData = HKDungeonNetData.GetInstance().m_dungeonMatchData;
			_tempMatchData.enemyId = _tempDungeonScoreData.playerId;
			_tempMatchData.enemyName = _tempDungeonScoreData.playerName;
			_tempMatchData.enemyLevel = _tempDungeonScoreData.playerLevel;
			_tempMatchData.dungeonLevel = _tempDungeonScoreData.todayDungeonLevel;
			_tempMatchData.powerValue = _tempDungeonScoreData.powerValue;
			_tempMatchData.coinCout = _tempDungeonScoreData.CanLootGoldCont;
			_tempMatchData.occupation = _tempDungeonScoreData.occupation;
			_tempMatchData.messageId = _tempDungeonScoreData.messageId;
			_tempMatchData.messageNum = _tempDungeonScoreData.messageNum;
			_tempMatchData.attackType = 1;//非匹配
			HKEventSystem.getInstance().broadcastEvent(1118,"Button_Match");//跳转游戏场景
			// Clearing the id means a second confirm without a new row click returns early above.
			m_playerId = 0;

		} else {
		}
	}
	/// <summary>
	/// 显示定位令信息
	/// </summary>
	private void ShowDingWeiLing(bool _isYes,object param){
		if (_isYes) {
			// If the shop manager has no model for item 9406, a tip is shown instead of the buy
			// window.
			ShopItemModel _shopItemModel = HKShopManager.GetInstance().GetSingleShopItemModel(9406);
			if (_shopItemModel != null) {
				GameObject _tempPopTipsWindow = HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.ShopBuyItemTips);
				if (null != _tempPopTipsWindow) {
					HKShopBuyItemTips _shopBuyItemTips = _tempPopTipsWindow.GetComponent<HKShopBuyItemTips>();
					// The buy window opens preset to a quantity of 1.
					_shopBuyItemTips.SetData(_shopItemModel,1);
				}
			} else {
				HKMsgTipsTools.GetInstance().sendRoleMsg("当前商品暂不可购买",false);
			}
		} else {

		}
	}

	#endregion



	private void OpenScoreRewardLayer(){
		// Only activates the reward panel object; nothing is passed to it.
		m_scoreRewardLayer.SetActive (true);
	}

	/// <summary>
	/// 关闭当前界面
	/// </summary>
	void CloseLayer(){
		//回到主界面
		HKEventSystem.getInstance().broadcastEvent(1118,"Menu");
	}
}
