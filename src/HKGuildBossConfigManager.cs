/*
 * Keeps the guild boss config table in memory, keyed by row id, and answers queries over it: the
 * last row, the row count and the boss row for a level, and the highest level. LoadAllData must
 * run first. It clears the table, loads it from HKResLoad or else from Resources, and calls
 * parseParam on each row. It fires the callback only when a table was found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mono.Cecil;

public class HKGuildBossConfigManager : HKSingletonMonoBehaviour<HKGuildBossConfigManager>
{
    private readonly Dictionary<int, Table_GuildBossConfigModel> guildBossConfigModes = new Dictionary<int, Table_GuildBossConfigModel>();

    public void LoadAllData(Action _loadFinishEvent = null)
    {
        // Clearing first means a reload replaces the rows instead of failing on keys that are
        // already present.
        guildBossConfigModes.Clear();
        HKTableGuildBossConfigModel model = (HKTableGuildBossConfigModel)HKResLoad.GetInstance().LoadConfig("guild_boss_config");
        if (model == null)
            model = UnityEngine.Resources.Load<HKTableGuildBossConfigModel>("DataBaseTables/guild_boss_config");
        if (model == null)
        {
            HKDebug.Log("无法加载技能对象");
            return;
        }
        foreach (Table_GuildBossConfigModel t_model in model.Datas)
        {
            t_model.parseParam();
            // Dictionary.Add throws on a repeated id, which stops the load before the callback
            // runs.
            guildBossConfigModes.Add(t_model.id, t_model);
        }
        if (_loadFinishEvent != null)
        {
            _loadFinishEvent();
        }
    }

    public Table_GuildBossConfigModel GetGuildBossConfigModelById(int _id)
    {
        Table_GuildBossConfigModel t_model;
        if (guildBossConfigModes.TryGetValue(_id, out t_model))
        {
            return t_model;
        }
        else
        {
            return null;
        }
    }

    public List<Table_GuildBossConfigModel> GetGuildBossConfigModelAll()
    {
        // Returns a new list in the dictionary's order, not sorted by id.
        return guildBossConfigModes.Values.ToList();
    }
    /// <summary>
    /// 获取最后一关的配置
    /// </summary>
    /// <returns></returns>
    public Table_GuildBossConfigModel GetGuildBossConfigLastModel()
    {
        // Sorting by key gives the row with the highest id. An empty table yields a default pair
        // whose Value is null.
        return guildBossConfigModes.OrderBy(l => l.Key).LastOrDefault().Value;
    }
    /// <summary>
    /// 获取本关包含的怪物数量
    /// </summary>
    /// <param name="_level"></param>
    /// <returns></returns>
    public int GetGuildBossNumByLevel(int _level)
    {
        // Counts rows with this level, so three rows at level 2 give 3.
        return guildBossConfigModes.Where(l => l.Value.level == _level).Count();
    }
    /// <summary>
    /// 获取本关的BOSS model
    /// </summary>
    /// <param name="_level"></param>
    /// <returns></returns>
    public Table_GuildBossConfigModel GetBossModelByLevel(int _level)
    {
        // Returns the first row of the level with is_boss 1, or null when none matches.
        return guildBossConfigModes.Where(l => l.Value.level == _level && l.Value.is_boss == 1).FirstOrDefault().Value;
    }
    /// <summary>
    /// 获取最大关卡数
    /// </summary>
    /// <returns></returns>
    public int GetMaxBossLevel()
    {
        // Enumerable.Max throws on an empty table.
        return guildBossConfigModes.Max<KeyValuePair<int, Table_GuildBossConfigModel>>(l => l.Value.level);
    }
}
