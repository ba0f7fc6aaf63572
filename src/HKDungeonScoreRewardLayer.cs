/*
 * Panel listing every score reward tier plus the player's own reward. On each enable it rebuilds
 * the list from all models in HKDungeonScoresRewardManager, in the dictionary's value order. It
 * then looks up the player's rank for today in the score data and uses it to pick the matching
 * reward model for m_scoreRewardItem. If the player has no score entry, a null model is passed and
 * that row shows the no-reward text.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKDungeonScoreRewardLayer : MonoBehaviour {
	public HKDungeonScoreRewardItem m_scoreRewardItem;
	public AdvenceListContent m_advenceListContent;
	public GameObject m_closeLayerButton;
	// Use this for initialization
	void Start () {
		// Closing only deactivates this object, so the next activation runs OnEnable and rebuilds
		// everything.
		UIEventListener.Get(m_closeLayerButton).onClick += CloseLayer;
	}
	private void CloseLayer(GameObject _gameObject){
		gameObject.SetActive (false);
	}

	void OnEnable(){
		InitWithLayer ();
		MyselfScoreReward ();
	}
	/// <summary>
	/// 初始化scollview
	/// </summary>
	private void InitWithLayer(){
		List<object> _rewardModelObj = new List<object> ();
		Dictionary<int,DungeonScoresRewardModel> _rewardDic = HKDungeonScoresRewardManager.GetInstance ().scoresRewards;
		foreach (DungeonScoresRewardModel _dungeonScoresReward in _rewardDic.Values) {
			_rewardModelObj.Add (_dungeonScoresReward);
		}
		m_advenceListContent.setData (_rewardModelObj);
	}

	//我的奖励排名信息
	private void MyselfScoreReward(){
		HKDungeonScoreBaseData _mySelfDungeonScoreData = HKDungeonNetData.GetInstance().GetScoreDataByPlayerId (HKSpriteManager.GetInstance ().Hero.Data.id);
		DungeonScoresRewardModel _dungeonScoresRewardModel = null;
		if (_mySelfDungeonScoreData != null) {
			_dungeonScoresRewardModel =HKDungeonScoresRewardManager.GetInstance().GetScoresRewardModelByRankId(_mySelfDungeonScoreData.toDaySort);
		}
		m_scoreRewardItem.InitWityItem(_dungeonScoresRewardModel,true);
	}
}
