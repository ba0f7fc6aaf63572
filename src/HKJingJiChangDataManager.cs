/*
 * Loads the arena rank-reward table into Datas, keyed by id. It tries the HKResLoad config first
 * and falls back to the Resources asset, then answers lookups by id or by rank.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKJingJiChangDataManager : HKSingletonMonoBehaviour<HKJingJiChangDataManager>
{
    public Dictionary<int, JingJiChangRewardModel> Datas = new Dictionary<int, JingJiChangRewardModel>();

    public void LoadAllData(Action _onLoad = null)
    {
        if (string.IsNullOrEmpty("DataBaseTables/xianxue_rank_reward"))
        {
            HKDebug.Log("vip数据为空");
            return;
        }

        HKTableJingJiChangRewardModel table = HKResLoad.GetInstance().LoadConfig("xianxue_rank_reward") as HKTableJingJiChangRewardModel;
        if (table == null)
        {
            table = Resources.Load<HKTableJingJiChangRewardModel>("DataBaseTables/xianxue_rank_reward");
        }

        // Cleared before filling, so a reload replaces the old rows; if neither load yields a
        // table, Datas ends empty and _onLoad still runs.
        Datas.Clear();

        if (null != table && table.Datas.Count > 0)
        {
            for (int i = 0; i < table.Datas.Count; i++)
            {
                JingJiChangRewardModel _rewardModel = table.Datas[i];
                if (_rewardModel == null)
                    continue;

                // For duplicate ids the first row is kept and later ones are skipped.
                if (!Datas.ContainsKey(_rewardModel.id))
                {
                    Datas.Add(_rewardModel.id, _rewardModel);
                }
            }
        }

        if (_onLoad != null)
        {
            _onLoad();
        }
    }

    public JingJiChangRewardModel GetDataById(int _id)
    {
        if (!Datas.ContainsKey(_id))
            return null;

        return Datas[_id];
    }

    public JingJiChangRewardModel GetDataByRankingLevel(int _level)
    {
        // Returns the first row whose inclusive min_rank..max_rank holds _level; for example, min
        // 1 and max 3 match levels 1, 2 and 3. With overlapping ranges, the winner depends on
        // dictionary enumeration order, and null means no range covers the level.
        foreach (var data in Datas.Values)
        {
            if (_level >= data.min_rank && _level <= data.max_rank)
            {
                return data;
            }
        }
        return null;
    }
}
