/*
 * Level-up table cache: each level maps to the exp needed to go from that level to the next. It
 * loads "mercen_upgrade" with a Resources fallback. Cumulative exp is derived by summing per-level
 * values, not stored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 佣兵升级表: 每级升到下一级的经验
/// </summary>
public class HKMercenModelUpgradeManager : HKSingletonMonoBehaviour<HKMercenModelUpgradeManager>
{
    /// <summary>
    /// Key is the level; value is the exp needed to leave that level.
    /// </summary>
    private Dictionary<int, int> levelExps = new Dictionary<int, int>();

    public void LoadAllData(Action _onLoad)
    {
        HKTableMercenModelUpgradeModel table = (HKTableMercenModelUpgradeModel)HKResLoad.GetInstance().LoadConfig("mercen_upgrade");
        //使用Resources拖
        if (table == null)
        {
            table = Resources.Load<HKTableMercenModelUpgradeModel>("DataBaseTables/mercen_upgrade");
        }
        levelExps.Clear();
        if (table != null)
        {
            foreach (Table_MercenModelUpgradeModel _model in table.Datas)
            {
                // For a repeated level, the first row wins.
                if (!levelExps.ContainsKey(_model.level))
                {
                    levelExps.Add(_model.level, _model.exp);
                }
            }
        }
        // The callback runs even if the table is missing.
        if (_onLoad != null)
        {
            _onLoad();
        }
    }

    /// <summary>
    /// 到达该等级时的累计经验(1级为0)
    /// </summary>
    public int GetLevelBasicsExp(int _level)
    {
        int exp = 0;
        // Adds up levels 1 through _level minus 1, and levels missing from the table count as 0.
        // For example, with {1:100, 2:200}, level 3 gives 300; any _level of 1 or less gives 0.
        for (int level = 1; level < _level; level++)
        {
            int levelExp;
            if (levelExps.TryGetValue(level, out levelExp))
            {
                exp += levelExp;
            }
        }
        return exp;
    }

    /// <summary>
    /// 升满该等级(到达下一级)时的累计经验
    /// </summary>
    public int GetNextLevelExp(int _level)
    {
        // Equal to the cumulative exp at the next level. With the same table, level 2 gives 300.
        return GetLevelBasicsExp(_level + 1);
    }
}
