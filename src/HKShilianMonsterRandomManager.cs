/*
 * Loads random monster rows into a two-level map, trial model id → monster group → row, and looks
 * rows up by both keys. A failed lookup at either level logs the pair of ids and returns null.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKShilianMonsterRandomManager : HKSingletonMonoBehaviour<HKShilianMonsterRandomManager> {
    /// <summary>
    /// Outer key is shilian_model_id, inner key is monster_group; each inner map holds at most one
    /// row per group.
    /// </summary>
    readonly Dictionary<int, Dictionary<int, Table_ShilianMonsterRandomModel>> modes = new Dictionary<int, Dictionary<int, Table_ShilianMonsterRandomModel>>();

    public void LoadAllData(System.Action _loadFinishEvent = null)
    {
        if (string.IsNullOrEmpty("DataBaseTables/shilian_monster_random"))
        {
            return;
        }

        modes.Clear();
        HKTableShilianMonsterRandomModel table = (HKTableShilianMonsterRandomModel)HKResLoad.GetInstance().LoadConfig("shilian_monster_random");
        if (table == null)
            table = Resources.Load<HKTableShilianMonsterRandomModel>("DataBaseTables/shilian_monster_random");
        if (table == null) {
            HKDebug.Log("无法加载技能对象", "g", "HKDEBUG");
            return;
        }
        foreach (Table_ShilianMonsterRandomModel tempModel in table.Datas)
        {
            Dictionary<int, Table_ShilianMonsterRandomModel> dic;
           // The inner map is created when the first row for a model id is seen.
           if(! modes.TryGetValue(tempModel.shilian_model_id, out dic))
            {
                dic = new Dictionary<int, Table_ShilianMonsterRandomModel>();
                modes.Add(tempModel.shilian_model_id, dic);
            }
            // A repeated monster_group under the same model id makes Add throw and stops the load.
            dic.Add(tempModel.monster_group, tempModel);
        }
        if (_loadFinishEvent != null)
        {
            _loadFinishEvent();
        }
    }
    /// <summary>
    /// 根据ID查找数据值
    /// </summary>
    public Table_ShilianMonsterRandomModel GetShiLianMonsterById(int _shilian_model_id, int _monster_group)
    {
        Dictionary<int, Table_ShilianMonsterRandomModel> tempDic;
        Table_ShilianMonsterRandomModel tempModel;
        if (modes.TryGetValue(_shilian_model_id, out tempDic))
        {
            if (tempDic.TryGetValue(_monster_group, out tempModel))
            {
                return tempModel;
            }
        }
        // Reached both when the model id is unknown and when the group is missing under a known
        // model.
        HKDebug.LogOrange("没找到：_shilian_model_id = "+ _shilian_model_id+" ;_monster_group= "+ _monster_group, "HKDEBUG");
        return null;
    }
}
