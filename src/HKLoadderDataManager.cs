/*
 * Loads the ladder reward table into Datas, keyed by id. It tries the HKResLoad config first and
 * the Resources asset second, then serves lookups by id, by rank, or as a full list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HKLoadderDataManager : HKSingletonMonoBehaviour<HKLoadderDataManager>
{
    public Dictionary<int, HKTiantiRewardItem> Datas = new Dictionary<int, HKTiantiRewardItem>();

    public void LoadTiantiData(Action _action)
    {
        if (string.IsNullOrEmpty("DataBaseTables/tianti_reward"))
        {
            return;
        }
        var table = HKResLoad.GetInstance().LoadConfig("tianti_reward") as HKTiantiReward;
        if (null == table)
        {
            table = Resources.Load<HKTiantiReward>("DataBaseTables/tianti_reward");
        }
        if (table.Datas.Count > 0)
        {
            foreach (var item in table.Datas)
            {
                if (item == null)
                    continue;
                // Rows with an id already present replace the stored row, so the last duplicate
                // wins; Datas is not cleared, so a reload merges into the existing contents.
                if (Datas.ContainsKey(item.id))
                {
                    Datas.Remove(item.id);
                }
                Datas.Add(item.id, item);
            }
        }
        if (_action != null)
        {
            _action();
        }
    }

    public HKTiantiRewardItem GetTiantiItem(int _id)
    {
        HKTiantiRewardItem model = null;
        if (Datas.TryGetValue(_id, out model))
            return model;
        else
            return null;
    }

    public HKTiantiRewardItem GetModelDataByRank(int rank)
    {
        foreach (var item in Datas.Values)
        {
            // Equivalent to the inclusive check rank_min <= rank <= rank_max; for example, min 4
            // and max 10 match 4, 7 and 10. The first matching row in enumeration order is
            // returned.
            if (rank == item.rank_min || rank == item.rank_max || (item.rank_min < rank && rank < item.rank_max))
            {
                return item;
            }
        }
        return null;
    }

    public List<HKTiantiRewardItem> GetAllData()
    {
        // Returns a new list, so callers can change it without touching Datas.
        return Datas.Values.ToList();
    }
}
