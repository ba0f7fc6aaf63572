/*
 * Loads the monster scaling table from Resources into a dictionary keyed by monster_id, not by row
 * id, and returns one row per monster.
 */
using System.Collections.Generic;
using UnityEngine;
public class HKShiLianMonsterUpManager : HKSingletonMonoBehaviour<HKShiLianMonsterUpManager> {
    readonly Dictionary<int, Table_ShilianMonsterUpModel> shiLianMonsterUpModes = new Dictionary<int, Table_ShilianMonsterUpModel>();

    /// <summary>
    /// Only the Resources table is used here; _loadFinishEvent is invoked once every row is loaded.
    /// </summary>
    public void LoadAllData(System.Action _loadFinishEvent = null)
    {
        if (string.IsNullOrEmpty("DataBaseTables/shilian_monster_up"))
        {
            return;
        }

        shiLianMonsterUpModes.Clear();

        HKTableShilianMonsterUpModel table = Resources.Load<HKTableShilianMonsterUpModel>("DataBaseTables/shilian_monster_up");
        if (table == null)
        {
            HKDebug.Log("无法加载技能对象", "g", "HKDEBUG");
            // On failure the table stays empty and the callback is not invoked.
            return;
        }
        foreach (Table_ShilianMonsterUpModel tempModel in table.Datas)
        {
            // Two rows with the same monster_id make Add throw and stop the load.
            shiLianMonsterUpModes.Add(tempModel.monster_id, tempModel);
        }
        if (_loadFinishEvent != null)
        {
            _loadFinishEvent();
        }
    }
    /// <summary>
    /// 根据ID查找数据值
    /// </summary>
    public Table_ShilianMonsterUpModel GetShiLianMonsterById(int _id)
    {
        Table_ShilianMonsterUpModel tempModel;

        if (shiLianMonsterUpModes.TryGetValue(_id, out tempModel))
        {
            return tempModel;
        }
        return null;
    }
}
