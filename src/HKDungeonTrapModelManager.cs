/*
 * Loads the dungeon_trap table, from HKResLoad or else Resources, into a map keyed by row id. The
 * first row for each id is kept and gets AnalysisData run on it before the callback is invoked.
 * GetDungeonTrapData then looks rows up by trap type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 地下城陷阱表, 陷阱id即陷阱类型 HKDungeonNetData.TrapType
/// </summary>
public class HKDungeonTrapModelManager : HKSingletonMonoBehaviour<HKDungeonTrapModelManager>
{
    public Dictionary<int, Table_DungeonTrapModel> m_dungeonTrapModels = new Dictionary<int, Table_DungeonTrapModel>();

    public void LoadAllData(Action _onLoad)
    {
        HKDungeonTrapModel table = (HKDungeonTrapModel)HKResLoad.GetInstance().LoadConfig("dungeon_trap");
        //使用Resources拖
        if (table == null)
        {
            table = Resources.Load<HKDungeonTrapModel>("DataBaseTables/dungeon_trap");
        }
        m_dungeonTrapModels.Clear();
        if (table != null)
        {
            foreach (Table_DungeonTrapModel _model in table.Datas)
            {
                if (!m_dungeonTrapModels.ContainsKey(_model.id))
                {
                    // The id doubles as the trap type, so GetDungeonTrapData can use the enum's
                    // int value as the key.
                    _model.m_trapType = (HKDungeonNetData.TrapType)_model.id;
                    _model.AnalysisData();
                    m_dungeonTrapModels.Add(_model.id, _model);
                }
            }
        }
        if (_onLoad != null)
        {
            _onLoad();
        }
    }

    /// <summary>
    /// 没有该类型时返回null
    /// </summary>
    public Table_DungeonTrapModel GetDungeonTrapData(HKDungeonNetData.TrapType _trapType)
    {
        Table_DungeonTrapModel model = null;
        // On a miss TryGetValue leaves model null.
        m_dungeonTrapModels.TryGetValue((int)_trapType, out model);
        return model;
    }
}
