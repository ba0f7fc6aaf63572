/*
 * Holds the guild exp gift table, keyed by id. LoadAllData clears it, loads from HKResLoad or else
 * from Resources, fills it, and fires the callback only when a table was found. GetGuildExpGiftAll
 * then returns its rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mono.Cecil;

public class HKGuildExpGiftManager : HKSingletonMonoBehaviour<HKGuildExpGiftManager>
{
    private readonly Dictionary<int, Table_GuildExpGiftModel> guildExpGiftModes = new Dictionary<int, Table_GuildExpGiftModel>();

    public void LoadAllData(Action _loadFinishEvent = null)
    {
        guildExpGiftModes.Clear();
        HKTableGuildExpGiftModel model = (HKTableGuildExpGiftModel)HKResLoad.GetInstance().LoadConfig("guild_exp_gift");
        if (model == null)
            model = UnityEngine.Resources.Load<HKTableGuildExpGiftModel>("DataBaseTables/guild_exp_gift");
        if (model == null)
        {
            HKDebug.Log("无法加载技能对象");
            return;
        }
        foreach (Table_GuildExpGiftModel t_model in model.Datas)
        {
            // A repeated id makes Add throw and ends the load before the callback runs.
            guildExpGiftModes.Add(t_model.id, t_model);
        }
        if (_loadFinishEvent != null)
        {
            _loadFinishEvent();
        }
    }

    public List<Table_GuildExpGiftModel> GetGuildExpGiftAll()
    {
        // An empty table returns null rather than an empty list, so callers must check for null.
        if (guildExpGiftModes.Count > 0)
        {
            return guildExpGiftModes.Values.ToList();
        }

        return null;
    }
}
