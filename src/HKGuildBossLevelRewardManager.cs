/*
 * Holds the guild boss level reward table, keyed by level. LoadAllData clears it, loads from
 * HKResLoad or else from Resources, and stores each row. It fires the callback only when a table
 * was found, and the getters read the table afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mono.Cecil;

public class HKGuildBossLevelRewardManager : HKSingletonMonoBehaviour<HKGuildBossLevelRewardManager>
{
    private readonly Dictionary<int, Table_GuildBossLevelRewardModel> GuildBossLevelRewardModes = new Dictionary<int, Table_GuildBossLevelRewardModel>();

    public void LoadAllData(Action _loadFinishEvent = null)
    {
        GuildBossLevelRewardModes.Clear();
        HKTableGuildBossLevelRewardModel model = (HKTableGuildBossLevelRewardModel)HKResLoad.GetInstance().LoadConfig("guild_boss_level_reward");
        if (model == null)
            model = UnityEngine.Resources.Load<HKTableGuildBossLevelRewardModel>("DataBaseTables/guild_boss_level_reward");
        if (model == null)
        {
            HKDebug.Log("无法加载技能对象");
            return;
        }
        foreach (Table_GuildBossLevelRewardModel t_model in model.Datas)
        {
            // Rows are keyed by level, and Add throws if two rows share one.
            GuildBossLevelRewardModes.Add(t_model.level, t_model);
        }
        if (_loadFinishEvent != null)
        {
            _loadFinishEvent();
        }
    }

    public Table_GuildBossLevelRewardModel GetGuildBossLevelRewardModelById(int _id)
    {
        Table_GuildBossLevelRewardModel t_model;
        // The argument is matched against the level key, not a row id. Unknown keys give null.
        if (GuildBossLevelRewardModes.TryGetValue(_id, out t_model))
        {
            return t_model;
        }
        else
        {
            return null;
        }
    }

    public List<Table_GuildBossLevelRewardModel> GetGuildBossLevelRewardModelAll()
    {
        // Returns a new list in dictionary order.
        return GuildBossLevelRewardModes.Values.ToList();
    }
}
