/*
 * Builds a rank-reward lookup from the dungeon_scores_reward table, taken from HKResLoad or else
 * from Resources. Each row's reward_goods is parsed into an item-to-count map before the load
 * callback runs. GetScoresRewardModelByRankId finds tiers only after LoadAllData has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 地下城积分排名奖励表
/// </summary>
public class HKDungeonScoresRewardManager : HKSingletonMonoBehaviour<HKDungeonScoresRewardManager>
{
    public Dictionary<int, DungeonScoresRewardModel> scoresRewards = new Dictionary<int, DungeonScoresRewardModel>();

    public void LoadAllData(Action _onLoad)
    {
        HKTableDungeonScoresRewardModel table = (HKTableDungeonScoresRewardModel)HKResLoad.GetInstance().LoadConfig("dungeon_scores_reward");
        //使用Resources拖
        if (table == null)
        {
            table = Resources.Load<HKTableDungeonScoresRewardModel>("DataBaseTables/dungeon_scores_reward");
        }
        // Clearing first lets a reload replace old rows; without it the ContainsKey check would
        // keep the stale ones.
        scoresRewards.Clear();
        if (table != null)
        {
            foreach (DungeonScoresRewardModel _model in table.Datas)
            {
                if (!scoresRewards.ContainsKey(_model.id))
                {
                    //物品: 物品id|数量, 以#分隔
                    _model.rewardItemDic = new Dictionary<int, int>();
                    if (!string.IsNullOrEmpty(_model.reward_goods))
                    {
                        // E.g. "1001|2#1002|5" becomes {1001: 2, 1002: 5}; pieces without a '|'
                        // are skipped and a repeated item id keeps the last count.
                        foreach (string goods in _model.reward_goods.Split('#'))
                        {
                            string[] idAndCount = goods.Split('|');
                            if (idAndCount.Length >= 2)
                            {
                                _model.rewardItemDic[int.Parse(idAndCount[0])] = int.Parse(idAndCount[1]);
                            }
                        }
                    }
                    scoresRewards.Add(_model.id, _model);
                }
            }
        }
        // The callback runs even when no table loads, leaving the dictionary empty.
        if (_onLoad != null)
        {
            _onLoad();
        }
    }

    /// <summary>
    /// 排名所在档的奖励; 不在任何档时返回null
    /// </summary>
    public DungeonScoresRewardModel GetScoresRewardModelByRankId(int _rank)
    {
        foreach (DungeonScoresRewardModel model in scoresRewards.Values)
        {
            // Both bounds are inclusive, and the first matching tier in dictionary order wins.
            if (_rank >= model.rank_min && _rank <= model.rank_max)
            {
                return model;
            }
        }
        return null;
    }
}
