/*
 * Loads dungeon rows keyed by level from config or, failing that, from Resources. It answers
 * per-level lookups as well as highest-level and level-count queries.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class HKDungeonModelManager : HKSingletonMonoBehaviour<HKDungeonModelManager>
{

    private readonly Dictionary<int, Table_DungeonModel> DungeonModes = new Dictionary<int, Table_DungeonModel>();

    public void LoadAllData(Action _loadFinishEvent = null)
    {
        if (String.IsNullOrEmpty(Table_DungeonModel.PATH)) return;

        DungeonModes.Clear();

        HKTableDungeonModel table = (HKTableDungeonModel)HKResLoad.GetInstance().LoadConfig("dungeon_model");
        if (null == table)
         	table = Resources.Load<HKTableDungeonModel>(Table_DungeonModel.PATH);
        if (null == table)
        {
            HKDebug.Log("无法加载技能对象", "g", HKDebug.HKDEBUG);
            return;
        }
        foreach (Table_DungeonModel itemDB in table.Datas)
        {
            // Keyed by level, so a repeated level makes Dictionary.Add throw and ends the load
            // without the callback.
            DungeonModes.Add(itemDB.level, itemDB);
        }
        if (_loadFinishEvent != null)
            _loadFinishEvent();
    }

    public Table_DungeonModel GetDungeOnModelByLevel(int _level)
    {
        Table_DungeonModel itemDB  = null;
        if (DungeonModes.TryGetValue(_level, out itemDB))
        {
            return itemDB;
        }
        else
        {
            return null ;
        }
    }


    /// <summary>
    /// Finds the largest key, starting from 1: keys 1, 3 and 2 return the row for 3. If no key is
    /// above 1, the row for level 1 is returned. The indexer throws KeyNotFoundException if that
    /// level is absent, as on an empty table.
    /// </summary>
    public Table_DungeonModel GetHighestLevelData()
    {

        int level = 1;
        foreach (int itemLevel in DungeonModes.Keys)
        {
            if (level < itemLevel)
            {
                level = itemLevel;
            }
        }

        return DungeonModes[level];
    }


    /// <summary>
    /// 获取地牢的所有层数
    /// </summary>
    /// <returns></returns>
    public List<int> GetAllDungeonLevel()
    {
        // Levels come out in dictionary enumeration order, not sorted.
        List<int> levelList = new List<int>();

        foreach (var item in DungeonModes)
        {
            levelList.Add(item.Key);
        }

        return levelList;
    }

    /// <summary>
    /// Returns the number of rows, not the largest level; the two agree only when levels run from 1
    /// to n without gaps. The null check cannot fail, because the field is readonly and
    /// initialised.
    /// </summary>
    public int MaxDungeonLevel()
    {
        if(DungeonModes !=null)
        {
            return DungeonModes.Count;
        }
        return 0;
    }

}
