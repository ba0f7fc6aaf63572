/*
 * Loads the trial model table into a dictionary keyed by row id and serves lookups by id or as a
 * full list. LoadAllData must run before any lookup, or lookups see an empty table.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HKShiLianModelManager : HKSingletonMonoBehaviour<HKShiLianModelManager> {
    readonly Dictionary<int, Table_ShilianModel> shilianModes = new Dictionary<int, Table_ShilianModel>();   

    /// <summary>
    /// Each load clears the table first, so calling this again rebuilds it rather than adding to
    /// it; _loadFinishEvent is invoked once every row is loaded.
    /// </summary>
    public void LoadAllData(System.Action _loadFinishEvent = null)
    {
        if (string.IsNullOrEmpty("DataBaseTables/shilian_model"))
        {
            return;
        }

        shilianModes.Clear();

        // The config loaded through HKResLoad is tried first; the Resources asset is used only
        // when that returns null.
        HKTableShilianModel table = (HKTableShilianModel)HKResLoad.GetInstance().LoadConfig("shilian_model");
        if (table == null)
            table = Resources.Load<HKTableShilianModel>("DataBaseTables/shilian_model");
        if (table == null)
        {
            HKDebug.Log("无法加载技能对象", "g", "HKDEBUG");
            // On failure the table stays empty and the finish callback is not invoked.
            return;
        }
        foreach (Table_ShilianModel tempModel in table.Datas)
        {
            // Dictionary.Add throws on a repeated id. That stops the load part-way through, and
            // the callback is not invoked.
            shilianModes.Add(tempModel.id, tempModel);
        }
        if (_loadFinishEvent != null)
        {
            _loadFinishEvent();
        }
    }
    /// <summary>
    /// 根据ID查找数据值
    /// </summary>
    public Table_ShilianModel GetShiLianModelById(int _id)
    {
        Table_ShilianModel tempModel;

        if (shilianModes.TryGetValue(_id, out tempModel))
        {
            return tempModel;
        }
        return null;
    }

    public List<Table_ShilianModel> GetShilianModelAll()
    {
        // Returns a new list on each call, in the dictionary's enumeration order.
        return shilianModes.Values.ToList();
    }
}
