/*
 * Holds the guild MC donate table, keyed by mercen_chip_id, and returns either the whole table or
 * one row. LoadAllData clears it, loads from HKResLoad or else from Resources, and fires the
 * callback only when a table was found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mono.Cecil;

public class HKGuildMCDonateModelManager : HKSingletonMonoBehaviour<HKGuildMCDonateModelManager>
{
    private readonly Dictionary<int, TableGuildMCDonateModel> guildMCDonateModes = new Dictionary<int, TableGuildMCDonateModel>();

    public void LoadAllData(Action _loadFinishEvent = null)
    {
        guildMCDonateModes.Clear();
        HKTableGuildMCDonateModel model = (HKTableGuildMCDonateModel)HKResLoad.GetInstance().LoadConfig("guild_mc_donate");
        if (model == null)
            model = UnityEngine.Resources.Load<HKTableGuildMCDonateModel>("DataBaseTables/guild_mc_donate");
        if (model == null)
        {
            HKDebug.Log("无法加载技能对象");
            return;
        }
        foreach (TableGuildMCDonateModel t_model in model.Datas)
        {
            // Rows are keyed by mercen_chip_id, so two rows for the same chip make Add throw
            // before the callback runs.
            guildMCDonateModes.Add(t_model.mercen_chip_id, t_model);
        }
        if (_loadFinishEvent != null)
        {
            _loadFinishEvent();
        }
    }

    public List<TableGuildMCDonateModel> GetGuildExpGiftAll()
    {
        // Returns the donate rows, or null rather than an empty list when the table is empty.
        if (guildMCDonateModes.Count > 0)
        {
            return guildMCDonateModes.Values.ToList();
        }

        return null;
    }
    public TableGuildMCDonateModel GetGuildMCDonateTableById(int id)
    {
        // The id argument is matched against mercen_chip_id. An unknown chip gives null.
        if (guildMCDonateModes.ContainsKey(id))
        {
            return guildMCDonateModes[id];
        }
        return null;
    }
}
