/*
 * Shows the daily output ranking for one of three dungeon tiers, chosen with menu buttons, and
 * lets the player attack someone listed. Enabling clears the cached ranking in HKDungeonNetData
 * and requests the tier that matches the player's own dungeon level. RequestSortOutputData draws
 * from the cache when the tier is present and otherwise only sends a server request.
 * InitWitySortList is public; it marks the chosen button and draws the cached list. Picking a row
 * and confirming checks the count of item 9406 and offers to buy it when none is held; otherwise
 * it builds a fresh match record from the target's output data and broadcasts event 1118.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 产量排序
/// </summary>
public class HKDungeonSortLayer : MonoBehaviour {


	public UISprite m_flagSprite;
	public UILabel m_selectMenuNameLabel;
	public UILabel m_desLabel;
	public AdvenceListContent m_advenList;//当日产量排行
	public UIButton m_backButon;//关闭按钮

	/// <summary>
	/// Holds the tier buttons; OnEnable indexes it by dungeon level minus one, so level 1 uses the
	/// first button.
	/// </summary>
	public List<GameObject> m_menuButtonList = new List<GameObject>();
	[HideInInspector]
	public int m_dungeonLevel;//当前地牢所在的等级
	private int m_playerId;//选中的玩家Id
	// Use this for initialization
	void Awake () {
		foreach (GameObject _menuButton in m_menuButtonList) {
			// All menu buttons share one handler, which tells them apart by GameObject name.
			UIEventListener.Get(_menuButton).onClick += RequestSortOutputData;
		}
		EventDelegate.Add(m_backButon.onClick,CloseLayer);

		m_advenList.onItemClick += SelectAttackDugeon;
	}
	/// <summary>
	/// 强制加载产量排序的一等级产量数据
	/// </summary>
	void OnEnable (){

		// Clearing the cache first means the call below never finds data and always sends a fresh
		// request for the player's tier.
		HKDungeonNetData.GetInstance().m_dungeonSortDataDic.Clear ();
		int _dungeonLevel = HKDungeonNetData.GetInstance().m_dungeonDataMyself.m_HKDungeonBaseData.m_dungeonLevel;
		// A dungeon level of 0 or one above the button count would index outside the list.
		RequestSortOutputData(m_menuButtonList[_dungeonLevel-1]);
	}
	#region 产量排序
	public void RequestSortOutputData(GameObject _gameObject){
		//获取配置文件中所有地牢等级
		List<int> _listDungeonLevel = HKDungeonModelManager.GetInstance().GetAllDungeonLevel();
		string _name = _gameObject.name;
		int _dungeonLevel = 0;
		// Button names map to positions in the configured level list: Button_Qingtong to the
		// first, Button_Baiying to the second, and any other name to the third, so the list must
		// hold at least three levels.
		if (_name=="Button_Qingtong") {
			_dungeonLevel = _listDungeonLevel[0];
		}else if(_name=="Button_Baiying"){
			_dungeonLevel = _listDungeonLevel[1];
		}else{
			_dungeonLevel = _listDungeonLevel[2];
		}
		Dictionary<int, List<HKDungeonOutputSortBaseData>> _baseDataDic = HKDungeonNetData.GetInstance().m_dungeonSortDataDic;
		List<HKDungeonOutputSortBaseData> _tempBaseDataList;
		//已经存在数据 ，直接显示出来
		if (_baseDataDic.TryGetValue(_dungeonLevel,out _tempBaseDataList)) {
			// Cached data is drawn at once; without it, the request below is sent and this call
			// draws nothing.
			InitWitySortList(_gameObject);
			return;
		}
		//不存在，但发送请求，又服务端返回后，再显示
		HKRequestManager.getInstance().DungeonOutputSort(_dungeonLevel);
	}

	/// <summary>
	/// 初始化 产量排行进行
	/// </summary>

	public void InitWitySortList (GameObject _sortButton) {
		m_flagSprite.gameObject.SetActive(true);
		// The flag sprite is re-parented under the chosen button and centred on it, which moves it
		// away from the previous choice.
		m_flagSprite.transform.parent = _sortButton.transform;
		m_flagSprite.transform.localPosition = Vector3.zero;
		//初始化列表内部 数据 ,列表大小
		string _name = _sortButton.name;
		//获取配置文件中所有地牢等级
		List<int> _listDungeonLevel = HKDungeonModelManager.GetInstance().GetAllDungeonLevel();
		int _dungeonLevel = 0;
		string _selectMenuName = string.Empty;
		if (_name=="Button_Qingtong") {
			_selectMenuName = HKI18NDefine.Translate_57;
			_dungeonLevel = _listDungeonLevel[0];
		}else if(_name=="Button_Baiying"){
			_selectMenuName = HKI18NDefine.Translate_58;
			_dungeonLevel = _listDungeonLevel[1];
		}else{
			_selectMenuName = HKI18NDefine.Translate_59;
			_dungeonLevel = _listDungeonLevel[2];
		}
		//显示选择
		m_selectMenuNameLabel.text = _selectMenuName;
		foreach (GameObject selectMenuButton in m_menuButtonList) {
			UISprite[] _iconSpriteList = selectMenuButton.GetComponentsInChildren<UISprite>();
			foreach (UISprite _iconSprite in _iconSpriteList) {
				// The child named Sprite_Icon is disabled on the chosen button and enabled on all
				// the others, so only unselected buttons show it.
				if(_iconSprite.name == "Sprite_Icon"){
					if(_sortButton.Equals(selectMenuButton)){
						_iconSprite.enabled = false;
					}else{
						_iconSprite.enabled = true;
					}
				}
			}
		}
		CreateSortList(_dungeonLevel);
	}
	//生成排序列表,_dungeonLevel地牢等级
	private void CreateSortList(int _dungeonLevel){

		Dictionary<int, List<HKDungeonOutputSortBaseData>> _baseDataDic = HKDungeonNetData.GetInstance().m_dungeonSortDataDic;

		List<object> _tempObjList = new List<object>();
		List<HKDungeonOutputSortBaseData> _tempBaseDataList;
		// Missing data shows a tip and returns, leaving the previous list and m_dungeonLevel in
		// place.
		if (_baseDataDic.TryGetValue(_dungeonLevel,out _tempBaseDataList)) {

		}else{
			HKMsgTipsTools.GetInstance().sendRoleMsg("此等级地牢暂无数据",false);
			return;
		}
		foreach (HKDungeonOutputSortBaseData _tempBaseData in _tempBaseDataList) {
			_tempObjList.Add(_tempBaseData);
		}
		m_dungeonLevel = _dungeonLevel;
		m_advenList.setData(_tempObjList);
		RefreshMyselfSort ();
	}
	void RefreshMyselfSort(){
		// -1 means the player is not in the ranking and is shown with the not-ranked text.
		int _rank = HKDungeonNetData.GetInstance().OutputRankOfMySelf ();
		string _strRank = (_rank==-1)?"暂未上榜":_rank.ToString();
		// The text is Translate_13, the rank, Translate_60, a fixed 24:00 and Translate_61, each
		// wrapped in its colour tag.
		m_desLabel.text = string.Format("[5E7479]{0}[C7E8EF]{1}[-]{2}[2FDCD6]{3}[-]{4}[-]", HKI18NDefine.Translate_13 + " ", _strRank, HKI18NDefine.Translate_60, "24:00", HKI18NDefine.Translate_61);
	}

	private void SelectAttackDugeon(BaseListItem _baseListItem){
		//发送查询定位令信息
		HKRequestManager.getInstance().ReqShopSingleItem(9406);

		// The row must be an HKDungeonSortItem, or this cast throws; its m_playerId was set when
		// the row was filled.
		HKDungeonSortItem _dungeonSortItem = (HKDungeonSortItem)(object)_baseListItem;
		m_playerId = _dungeonSortItem.m_playerId;
		
		string _message = "确认花费1个定位令攻打玩家吗";
		
		HKDialogTools.GetInstance().openCommonDialogWindow(MatchPlayer, _message, 
		                                              null, "取    消", "确    认", NGUIText.Alignment.Center);
	}
	private void MatchPlayer(bool _isYes, object param){
		if (_isYes) {
			// The item count is checked before the target, so the buy offer appears even if no row
			// is stored.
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
			// The target is looked up by player id in HKDungeonNetData, and nothing happens if it
			// is not found.
			HKDungeonOutputSortBaseData _tempDungeonSortData = HKDungeonNetData.GetInstance().GetDataByPlayerId (m_playerId);
			if (_tempDungeonSortData == null) {
				return;
			}
			

			// A fresh match record replaces the shared one before the target's fields are copied
			// into it.
			HKDungeonNetData.GetInstance().m_dungeonMatchData = new HKDungeonMatchData();//初始化
			HKDungeonMatchData _tempMatchData = HKDungeonNetData.GetInstance().m_dungeonMatchData;
			_tempMatchData.enemyId = _tempDungeonSortData.playerId;
			_tempMatchData.enemyName = _tempDungeonSortData.playerName;
			_tempMatchData.enemyLevel = _tempDungeonSortData.playerLevel;
			_tempMatchData.dungeonLevel = _tempDungeonSortData.todayDungeonLevel;
			_tempMatchData.powerValue = _tempDungeonSortData.powerValue;
			_tempMatchData.coinCout = _tempDungeonSortData.CanLootGoldCont;
			_tempMatchData.occupation = _tempDungeonSortData.occupation;
			_tempMatchData.attackType = 1;//非匹配
			HKEventSystem.getInstance().broadcastEvent(1118,"Button_Match");//跳转游戏场景
			// Reset so that a repeated confirm without a new selection returns early.
			m_playerId = 0;
			
		} else {
		}
	}
	/// <summary>
	/// 显示定位令信息
	/// </summary>
	private void ShowDingWeiLing(bool _isYes,object param){
		if (_isYes) {
			// Without a shop model for item 9406, a tip is shown instead of the buy window, which
			// otherwise opens with a quantity of 1.
			ShopItemModel _shopItemModel = HKShopManager.GetInstance().GetSingleShopItemModel(9406);
			if (_shopItemModel != null) {
				GameObject _tempPopTipsWindow = HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.ShopBuyItemTips);
				if (null != _tempPopTipsWindow) {
					HKShopBuyItemTips _shopBuyItemTips = _tempPopTipsWindow.GetComponent<HKShopBuyItemTips>();
					_shopBuyItemTips.SetData(_shopItemModel,1);
				}
			} else {
				HKMsgTipsTools.GetInstance().sendRoleMsg("当前商品暂不可购买",false);
			}
		} else {
			
		}
	}
	#endregion

	/// <summary>
	/// 关闭当前界面
	/// </summary>
	void CloseLayer(){
		//回到主界面
		HKEventSystem.getInstance().broadcastEvent(1118,"Menu");
	}
}
