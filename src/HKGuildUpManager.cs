/*
 * Loads the guild level table and answers, per level, the maximum count for each of six places.
 * Each row goes through SetPlaceMaxNumDic, which rebuilds the row's place dictionary from its
 * position_0_number to position_5_number fields and then registers the row under its level.
 * Loading tries HKResLoad's config loader first and a Resources asset second.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKGuildUpManager : HKSingletonMonoBehaviour<HKGuildUpManager>
{
    private readonly Dictionary<int, Table_GuildUpModel> guildUpModes = new Dictionary<int, Table_GuildUpModel>();

    /// <summary>
    /// The callback is invoked once every row is loaded. Clear runs before loading, so a failed
    /// load leaves the table empty, not stale.
    /// </summary>
    public void LoadAllData(Action _loadFinishEvent = null)
    {
        if (string.IsNullOrEmpty("DataBaseTables/guild_up"))
        {
            return;
        }
        this.guildUpModes.Clear();
        HKTableGuildUpModel hktableguildupmodel = (HKTableGuildUpModel)HKResLoad.GetInstance().LoadConfig("guild_up");
        if (hktableguildupmodel == null)
        {
            hktableguildupmodel = Resources.Load<HKTableGuildUpModel>("DataBaseTables/guild_up");
        }
        if (hktableguildupmodel == null)
        {
            HKDebug.Log("无法加载技能对象", "g", "HKDEBUG");
            return;
        }
        foreach (Table_GuildUpModel tempModel in hktableguildupmodel.Datas)
        {
            this.SetPlaceMaxNumDic(tempModel);
        }
        if (_loadFinishEvent != null)
        {
            _loadFinishEvent();
        }
    }

    private void SetPlaceMaxNumDic(Table_GuildUpModel tempModel)
    {
        // Cleared first because Add throws on an existing key, so a row object passed in again
        // would otherwise fail here.
        tempModel.PlaceMaxNumDic.Clear();
        tempModel.PlaceMaxNumDic.Add(0, tempModel.position_0_number);
        tempModel.PlaceMaxNumDic.Add(1, tempModel.position_1_number);
        tempModel.PlaceMaxNumDic.Add(2, tempModel.position_2_number);
        tempModel.PlaceMaxNumDic.Add(3, tempModel.position_3_number);
        tempModel.PlaceMaxNumDic.Add(4, tempModel.position_4_number);
        tempModel.PlaceMaxNumDic.Add(5, tempModel.position_5_number);
        // A second row with the same level throws here, which stops the load loop partway and
        // skips the callback.
        this.guildUpModes.Add(tempModel.level, tempModel);
    }

    public Table_GuildUpModel GetGuildUp(int levelId)
    {
        Table_GuildUpModel result;
        if (this.guildUpModes.TryGetValue(levelId, out result))
        {
            return result;
        }
        return null;
    }

    /// <summary>
    /// Returns 0 for an unknown level or for a place outside 0 to 5, such as place 6 on any level.
    /// </summary>
    public int GetMaxNumByLevelId(int levelId, int place)
    {
        Table_GuildUpModel guildUp = this.GetGuildUp(levelId);
        if (guildUp != null && guildUp.PlaceMaxNumDic.ContainsKey(place))
        {
            return guildUp.PlaceMaxNumDic[place];
        }
        return 0;
    }
}
