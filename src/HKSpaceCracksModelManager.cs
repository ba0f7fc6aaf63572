/*
 * Loads the space-crack difficulty table into a dictionary keyed by the difficulty value. It tries
 * the config loader first and falls back to Resources.Load. Callers can look up a row by
 * difficulty, list all rows, or read one difficulty's attack_time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

//空间裂缝难度数据类
public class HKSpaceCracksModelManager : HKSingletonMonoBehaviour<HKSpaceCracksModelManager>
{
    readonly Dictionary<int, Table_SpaceCracksModel> spaceCracksModes = new Dictionary<int, Table_SpaceCracksModel>();
    public void LoadAllData(Action _loadFinishEvent = null)
    {
        if (string.IsNullOrEmpty("DataBaseTables/space_cracks"))
            return;
        spaceCracksModes.Clear();
        var tableModel = HKResLoad.GetInstance().LoadConfig("space_cracks") as HKTableSpaceCracksModel;
        if (tableModel == null)
            tableModel = Resources.Load<HKTableSpaceCracksModel>("DataBaseTables/space_cracks");
        if (tableModel == null)
        {
            HKDebug.Log("无法加载技能对象");
            return;
        }
        foreach (var temp in tableModel.Datas)
        {
            // A repeated difficulty value makes Add throw, and the callback below is then not
            // reached.
            spaceCracksModes.Add(temp.difficulty, temp);
        }
        if (_loadFinishEvent != null)
        {
            _loadFinishEvent();
        }
    }

    public Table_SpaceCracksModel GetSpaceCracksModelById(int _id)
    {
        if (spaceCracksModes.TryGetValue(_id, out var _model))
            return _model;
        return null;
    }
    public List<Table_SpaceCracksModel> GetSpaceCracksModelAll()
    {
        // No sort is applied, so the order is whatever the dictionary enumeration gives.
        return spaceCracksModes.Values.ToList();
    }
    public int GetAttackTime(int _difficulty)
    {
        var _model = GetSpaceCracksModelById(_difficulty);
        // -1 means the difficulty has no loaded row, so callers must handle it separately from a
        // real attack_time.
        return _model != null ? _model.attack_time :  -1;
    }
}
