/*
 * Holds the guild fuli up table, keyed by level, and returns either the whole table or one row.
 * LoadAllData clears it, loads from HKResLoad or else from Resources, and fires the callback only
 * when a table was found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mono.Cecil;

public class HKGuildFuliUpManager : HKSingletonMonoBehaviour<HKGuildFuliUpManager>
{
    private readonly Dictionary<int, Table_GuildFuliUpModel> guildFuliUpModes = new Dictionary<int, Table_GuildFuliUpModel>();

    public void LoadAllData(Action _loadFinishEvent = null)
    {
        guildFuliUpModes.Clear();
        HKTableGuildFuliUpModel model = (HKTableGuildFuliUpModel)HKResLoad.GetInstance().LoadConfig("guild_fuli_up");
        if (model == null)
            model = UnityEngine.Resources.Load<HKTableGuildFuliUpModel>("DataBaseTables/guild_fuli_up");
        if (model == null)
        {
            HKDebug.Log("无法加载技能对象");
            return;
        }
        foreach (Table_GuildFuliUpModel t_model in model.Datas)
        {
            // Rows are keyed by level, and a repeated level makes Add throw before the callback
            // runs.
            guildFuliUpModes.Add(t_model.level, t_model);
        }
        if (_loadFinishEvent != null)
        {
            _loadFinishEvent();
        }
    }

    public List<Table_GuildFuliUpModel> GetGuildFuliUpAll()
    {
        // An empty table returns null rather than an empty list.
        if (guildFuliUpModes.Count > 0)
        {
            return guildFuliUpModes.Values.ToList();
        }

        return null;
    }

    public Table_GuildFuliUpModel GetGuildFuliUpById(int id)
    {
        // The id argument is matched against the level key. An unknown level gives null.
        if (guildFuliUpModes.ContainsKey(id))
        {
            return guildFuliUpModes[id];
        }
        return null;
    }
}
