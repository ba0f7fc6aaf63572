/*
 * Holds the guild log table, keyed by id, and returns either the whole table or one row.
 * LoadAllData clears it, loads from HKResLoad or else from Resources, and fires the callback only
 * when a table was found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mono.Cecil;

public class HKGuildLogModelManager : HKSingletonMonoBehaviour<HKGuildLogModelManager>
{
    private readonly Dictionary<int, Table_GuildLogModel> guildLogModes = new Dictionary<int, Table_GuildLogModel>();

    public void LoadAllData(Action _loadFinishEvent = null)
    {
        guildLogModes.Clear();
        HKTableGuildLogModel model = (HKTableGuildLogModel)HKResLoad.GetInstance().LoadConfig("guild_log_model");
        if (model == null)
            model = UnityEngine.Resources.Load<HKTableGuildLogModel>("DataBaseTables/guild_log_model");
        if (model == null)
        {
            HKDebug.Log("无法加载技能对象");
            return;
        }
        foreach (Table_GuildLogModel t_model in model.Datas)
        {
            // A repeated id makes Add throw and ends the load before the callback runs.
            guildLogModes.Add(t_model.id, t_model);
        }
        if (_loadFinishEvent != null)
        {
            _loadFinishEvent();
        }
    }

    public List<Table_GuildLogModel> GetGuildExpGiftAll()
    {
        // Returns the log rows, or null rather than an empty list when the table is empty.
        if (guildLogModes.Count > 0)
        {
            return guildLogModes.Values.ToList();
        }

        return null;
    }
    public Table_GuildLogModel GetGuildLogTableById(int id)
    {
        // An unknown id gives null.
        if (guildLogModes.ContainsKey(id))
        {
            return guildLogModes[id];
        }
        return null;
    }
}
