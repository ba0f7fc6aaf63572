/*
 * Fills one row of the score reward list: the rank range, the gold and diamond amounts, and one
 * icon per reward item. OnSetItemData casts the list's data to DungeonScoresRewardModel and calls
 * InitWityItem. The reward layer also calls InitWityItem directly, with myself set to true, for
 * the player's own row. Item icons are instantiated from a template on demand, kept in
 * m_dungeonScoreItems and reused, and surplus icons are hidden, so a row can be refilled with a
 * different model.
 */
using System.Collections.Generic;
using Ixion.LinqLite;
using UnityEngine;

public class HKDungeonScoreRewardItem : BaseListItem {
	public UIGrid m_grid;
	public UILabel m_rankLabel;
	public UILabel m_coinLabel;
	public UILabel m_diamondLabel;
	/// <summary>
	/// Pool of instantiated reward icons; it only grows, and entries past the current model's item
	/// count are deactivated rather than destroyed.
	/// </summary>
	public List<HKInstanceQuickAttackRewardItem> m_dungeonScoreItems = new List<HKInstanceQuickAttackRewardItem>();
	public GameObject m_rewardItem;
	
	public override void OnSetItemData(int index, object obj)
	{
		base.OnSetItemData (index, obj);
		DungeonScoresRewardModel _tempDungeonScoresRewardModel = (DungeonScoresRewardModel)obj;
		InitWityItem (_tempDungeonScoresRewardModel);
	}
	#region	
	/// <summary>
	/// 初始化内部信息
	/// </summary>
	/// <param name="_rewardModel">Reward model.</param>
	/// <param name="myself">是否为我个人信息.</param>
	public void InitWityItem(DungeonScoresRewardModel _rewardModel , bool _myself = false){
		// A null model means no reward applies: the grid is hidden and a fixed message replaces
		// the rank text.
		if (_rewardModel == null) {
			m_grid.gameObject.SetActive (false);
			m_rankLabel.text = "[C7E8EF]当前排名可以可获得奖励：暂无奖励可以领取[-]";
			return;
		}
		m_grid.gameObject.SetActive (true);
		//排名
		if (_myself) {
			m_rankLabel.text = "[C7E8EF]当前排名可以可获得奖励：";
		} else {
			// A single-rank tier prints one number, for example 5; a tier with rank_min 4 and
			// rank_max 10 prints 4-10.
			if (_rewardModel.rank_max == _rewardModel.rank_min) {
				m_rankLabel.text = string.Format("[C7E8EF]第 [2FDCD6]{0}[-] 名可获得奖励：[-]",_rewardModel.rank_max);
			} else {
				m_rankLabel.text = string.Format("[C7E8EF]第 [2FDCD6]{0}-{1}[-] 名可获得奖励：[-]",_rewardModel.rank_min,_rewardModel.rank_max);
			}
		}
		bool _coinflag = _rewardModel.reward_gold > 0;
		// The text is still set when the amount is zero, but the label is hidden, so a zero amount
		// shows nothing.
		m_coinLabel.gameObject.SetActive (_coinflag);
		m_coinLabel.text = HKNumberUtil.ItemValueFormat (_rewardModel.reward_gold);
		bool _diamondflag = _rewardModel.reward_diamond > 0;
		m_diamondLabel.gameObject.SetActive (_diamondflag);
		m_diamondLabel.text = HKNumberUtil.ItemValueFormat (_rewardModel.reward_diamond);


		int _rewardItemCount = m_dungeonScoreItems.Count; 
		//遍历节点，查看某个节点是否存在,控制
		int _modelRewardItemCount = _rewardModel.rewardItemDic.Count;
		// Example: with 2 pooled icons and 3 model items, one icon is created and 3 are filled.
		// With 5 pooled icons and 3 items, none is created, 3 are filled and 2 are hidden.
		// _tempCount is the larger of the two counts.
		bool _isAddFlag = _modelRewardItemCount>_rewardItemCount;
		int _tempCount = _isAddFlag?_modelRewardItemCount:_rewardItemCount;
		if(_isAddFlag){
			for(int i=0; i< _modelRewardItemCount - _rewardItemCount; i++){
				GameObject _gameObject = Instantiate(m_rewardItem); 
				_gameObject.SetActive (true);
				_gameObject.transform.parent=m_grid.transform;
				_gameObject.transform.localScale=Vector3.one; 	
					
				HKInstanceQuickAttackRewardItem _instQuickRewardItem = _gameObject.GetComponent<HKInstanceQuickAttackRewardItem>();
				// Each new icon reports clicks to ShowItemInfo; reused icons keep the handler they
				// got when they were created.
				_instQuickRewardItem.m_itemInfo += ShowItemInfo;
				m_dungeonScoreItems.Add(_instQuickRewardItem);
			}
		}
		//添加动态奖励
		KeyValuePair<int,int>[] _tempKeyValuePair = _rewardModel.rewardItemDic.ToArray();
		for(int j=0; j< _tempCount; j++){
			HKInstanceQuickAttackRewardItem _instQuickRewardItem = m_dungeonScoreItems[j];
			if(_isAddFlag || j<_modelRewardItemCount){
				_instQuickRewardItem.gameObject.name = (j+4).ToString();
				_instQuickRewardItem.gameObject.SetActive(true);
				KeyValuePair<int,int> _tempItem = _tempKeyValuePair[j];
				_instQuickRewardItem.m_numLabel.text = "*" + _tempItem.Value;
				_instQuickRewardItem.m_itemId = _tempItem.Key;
				// The item data is used without a null check, so every reward key must exist in
				// the item table.
				HKItemDataBase _tempItemData = HKItemDataManager.GetInstance().GetItemDataById(_tempItem.Key);

				//根据ICON设置物品贴图
				HKIconManager.SetImage(_instQuickRewardItem.m_itemIconSprite, HKAtlasDefine.ITEM_ICON, _tempItemData.icon);

				//根据物品等级设置物品边框贴图
				string _gradStr = HKItemDefine.getGradeImg((byte)_tempItemData.grade);
				HKIconManager.SetImage(_instQuickRewardItem.m_gradeSprite, HKAtlasDefine.COMMON_ICON, _gradStr);
				_instQuickRewardItem.m_iconButton.normalSprite = _tempItemData.icon;
			}else{
				_instQuickRewardItem.gameObject.SetActive(false);
			}
		}
		// Reposition lays the grid out again after icons were shown, hidden or added.
		m_grid.Reposition ();
	}
	#endregion

	#region 物品信息tips
	/// <summary>
	/// 展示物品tips
	/// </summary>
	/// <param name="_modelId">Model identifier.</param>
	public void ShowItemInfo (int _modelId)
	{
		int _itemModelId = _modelId;
		
		// For model ids 101 through 104 no info window opens.
		if ( _itemModelId == 103
		    || _itemModelId == 102
		    || _itemModelId == 101
		    || _itemModelId == 104)
		    return;
		GameObject _tempItemInfo = HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.ItemInfomationWindow);
		HKUIItemInfomationWindow _tempItemInfomationTips = _tempItemInfo.GetComponent<HKUIItemInfomationWindow>();
		_tempItemInfomationTips.Init(_itemModelId);
	}
	#endregion
}
