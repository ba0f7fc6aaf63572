/*
 * Loads mercenary output rows into a dictionary keyed by id, using the same config-then-Resources
 * fallback as the other table managers, and finds the row whose power band contains a given power.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class HKDungeonMercenOutputModelManager : HKSingletonMonoBehaviour<HKDungeonMercenOutputModelManager>
{

    private readonly Dictionary<int, Table_DungeonMercenOutput> DungeonModes = new Dictionary<int, Table_DungeonMercenOutput>();

    public void LoadAllData(Action _loadFinishEvent = null)
    {
        if (String.IsNullOrEmpty(Table_DungeonMercenOutput.PATH)) return;

        DungeonModes.Clear();

        HKDungeonMercenOutputModel table = (HKDungeonMercenOutputModel)HKResLoad.GetInstance().LoadConfig("dungeon_mercen_output");
        if (null == table)
        	table = Resources .Load<HKDungeonMercenOutputModel>(Table_DungeonMercenOutput.PATH);
        if (null == table)
        {
            HKDebug.Log("无法加载技能对象", "g", HKDebug.HKDEBUG);
            return;
        }
        foreach (Table_DungeonMercenOutput itemDB in table.Datas)
        {
            // A repeated id makes Dictionary.Add throw, ending the load without the callback.
            DungeonModes.Add(itemDB.id, itemDB);
        }
        if (_loadFinishEvent != null)
            _loadFinishEvent();
    }
    /// <summary>
    /// 根据当前战斗力获取
    /// </summary>
    /// <param name="_mercenPower"></param>
    /// <returns></returns>
    public Table_DungeonMercenOutput GetOutput(int _mercenPower)
    {
        // Scans rows in dictionary order and returns the first whose inclusive band holds the
        // power. With a row of min 100 and max 200, a power of 200 matches. A power outside every
        // band returns null, and where bands overlap, the row met first wins.
        foreach (Table_DungeonMercenOutput temp in DungeonModes.Values)
        {
            if (temp.min_power <= _mercenPower && temp.max_power >= _mercenPower)
                return temp;
        }
        return null;
    }
}
