/*
 * Loads the level consume table from config or Resources into Data, keyed by level, and looks rows
 * up by level.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
public class LevelConsumeManager : HKSingletonMonoBehaviour<LevelConsumeManager>
{
    public Dictionary<int, Table_LevelConsumeModel> Data = new Dictionary<int, Table_LevelConsumeModel>();

    public void LoadAllData(Action _onLoad)
    {
        if (String.IsNullOrEmpty(Table_LevelConsumeModel.PATH)) return;
        var temp = (HKTableLevelConsumeModel)HKResLoad.GetInstance().LoadConfig("level_consume");
        if (temp == null) 
            temp = Resources.Load<HKTableLevelConsumeModel>(Table_LevelConsumeModel.PATH);
        if (temp.Datas.Count > 0)
        {
            foreach (Table_LevelConsumeModel itemDB in temp.Datas)
            {
                // A repeated level keeps its first row. Data is never cleared, so a second load
                // keeps the rows from the first.
                if (!Data.ContainsKey(itemDB.level))
                {
                    Data.Add(itemDB.level, itemDB);
                }
            }
        }
        // The callback runs even when the table had no rows.
        if (_onLoad != null) _onLoad();
    }

    public Table_LevelConsumeModel GetDataByLevel(int _level)
    {
        Table_LevelConsumeModel _data = null;
        // Returns null when the level is absent.
        if (Data.TryGetValue(_level, out _data))
        {
            return _data;
        }
        else
        {
            return null;
        }
    }
}
