/*
 * Groups occupation level rows into per-occupation lists keyed by occupation_id, converting each
 * row's next-level experience string to a long on the way. It then finds the row for a given
 * occupation and level.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
public class HKOccupationLevellManager : HKSingletonMonoBehaviour<HKOccupationLevellManager>
{
    private readonly Dictionary<int, List<Table_OccupationLevel>> occupationLevelList = new Dictionary<int, List<Table_OccupationLevel>>();

    public void LoadAllData(Action _loadFinishEvent = null)
    {
        if (string.IsNullOrEmpty("DataBaseTables/occupation_level"))
            return;

        // A reload starts from an empty map, so rows never pile up across loads.
        occupationLevelList.Clear();

        HKTableOccupationLevel table  = HKResLoad.GetInstance().LoadConfig("occupation_level") as HKTableOccupationLevel;

        if(table==null)
        {
            table = Resources.Load<HKTableOccupationLevel>("DataBaseTables/occupation_level");
        }
        // When both loaders fail, the method logs and returns without calling the callback.
        if(table==null)
        {
            HKDebug.Log("无法加载角色升级对象");
            return;
        }

        foreach(var dt in table.Datas)
        {
            // long.TryParse writes 0 when the string is not a valid long, so such a row gets
            // next_level_exp 0 without any error.
            long.TryParse(dt.next_level_exp_str, out dt.next_level_exp);
            HKDebug.Log("next exp = " + dt.next_level_exp);

            List<Table_OccupationLevel> levelList;
            // Within each occupation, rows keep the table's order.
            if (occupationLevelList.TryGetValue(dt.occupation_id, out levelList))
            {
                levelList.Add(dt);
            }
            else
            {
                levelList = new List<Table_OccupationLevel>();
                levelList.Add(dt);
                occupationLevelList.Add(dt.occupation_id, levelList);
            }
        }
        if (_loadFinishEvent != null) _loadFinishEvent();
    }

    public Table_OccupationLevel GetOccupationLevelByLevel(int _occupationId, int _level)
    {
        List<Table_OccupationLevel> levelList;
        if (occupationLevelList.TryGetValue(_occupationId, out levelList))
        {
            // Linear scan that returns the first row with that level. The result is null when the
            // occupation or the level is missing.
            foreach (var levelConfig in levelList)
            {
                if (levelConfig.level == _level)
                {
                    return levelConfig;
                }
            }
        }
        return null;
    }
}
