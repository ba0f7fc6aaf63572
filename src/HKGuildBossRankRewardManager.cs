/*
 * Loads the guild boss rank reward table and serves its rows by rank. LoadAllData clears the
 * dictionary, tries HKResLoad's config loader and falls back to a Resources asset. If both give
 * null, it logs and returns without calling the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HKGuildBossRankRewardManager : HKSingletonMonoBehaviour<HKGuildBossRankRewardManager>
{
    /// <summary>
    /// Keyed by each row's rank field.
    /// </summary>
    private readonly Dictionary<int, Table_GuildBossRankRewardModel> GuildBossRankRewardModes = new Dictionary<int, Table_GuildBossRankRewardModel>();

    /// <summary>
    /// The callback is invoked once every row is loaded. Rows with a duplicate rank make
    /// Dictionary.Add throw and stop loading partway.
    /// </summary>
    public void LoadAllData(Action _loadFinishEvent = null)
    {
        if (string.IsNullOrEmpty("DataBaseTables/guild_boss_rank_reward"))
        {
            return;
        }
        this.GuildBossRankRewardModes.Clear();
        HKTableGuildBossRankRewardModel hktablegulidbossrankrewardmodel = (HKTableGuildBossRankRewardModel)HKResLoad.GetInstance().LoadConfig("guild_boss_rank_reward");
        if (hktablegulidbossrankrewardmodel == null)
        {
            hktablegulidbossrankrewardmodel = Resources.Load<HKTableGuildBossRankRewardModel>("DataBaseTables/guild_boss_rank_reward");
        }
        if (hktablegulidbossrankrewardmodel == null)
        {
            HKDebug.Log("无法加载技能对象", "g", "HKDEBUG");
            return;
        }
        foreach (Table_GuildBossRankRewardModel table_GuildBossRankRewardModel in hktablegulidbossrankrewardmodel.Datas)
        {
            this.GuildBossRankRewardModes.Add(table_GuildBossRankRewardModel.rank, table_GuildBossRankRewardModel);
        }
        if (_loadFinishEvent != null)
        {
            _loadFinishEvent();
        }
    }

    /// <summary>
    /// _id is matched against rank, which is the dictionary key. Returns null when there is no
    /// match.
    /// </summary>
    public Table_GuildBossRankRewardModel GetGuildBossRankRewardModelById(int _id)
    {
        Table_GuildBossRankRewardModel result;
        if (this.GuildBossRankRewardModes.TryGetValue(_id, out result))
        {
            return result;
        }
        return null;
    }

    /// <summary>
    /// Returns a new list on each call, so adding or removing items does not change the table.
    /// </summary>
    public List<Table_GuildBossRankRewardModel> GetGuildBossRankRewardModelAll()
    {
        return this.GuildBossRankRewardModes.Values.ToList<Table_GuildBossRankRewardModel>();
    }

    /// <summary>
    /// Returns the row with the lowest rank. First throws InvalidOperationException when the table
    /// is empty, for example before LoadAllData has succeeded.
    /// </summary>
    public Table_GuildBossRankRewardModel GetGuildBossRankRewardModelByFirst()
    {
        return this.GuildBossRankRewardModes.OrderBy((KeyValuePair<int, Table_GuildBossRankRewardModel> l) => l.Key).First<KeyValuePair<int, Table_GuildBossRankRewardModel>>().Value;
    }
}
