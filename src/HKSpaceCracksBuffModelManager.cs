/*
 * Loads the space-crack buff table and keeps its rows in a dictionary keyed by buff_id. It first
 * tries the config loader, then Resources.Load. After a successful load the caller can fetch one
 * row by id or all rows in a sorted list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

//空间裂缝傲技数据类
public class HKSpaceCracksBuffModelManager : HKSingletonMonoBehaviour<HKSpaceCracksBuffModelManager>
{
    readonly Dictionary<int, Table_SpaceCracksBuffModel> spaceCracksBuffModes = new Dictionary<int, Table_SpaceCracksBuffModel>();
    public void LoadAllData(Action _loadFinishEvent = null)
    {
        if (string.IsNullOrEmpty("DataBaseTables/space_cracks_buff"))
            return;
        // Clearing first means a repeated load replaces the old rows instead of adding to them.
        spaceCracksBuffModes.Clear();
        var tableModel = HKResLoad.GetInstance().LoadConfig("space_cracks_buff") as HKTableSpaceCracksBuffModel;
        if (tableModel == null)
            tableModel = Resources.Load<HKTableSpaceCracksBuffModel>("DataBaseTables/space_cracks_buff");
        if (tableModel == null)
        {
            HKDebug.Log("无法加载技能对象");
            return;
        }
        foreach (var temp in tableModel.Datas)
        {
            // Dictionary.Add throws on a duplicate buff_id, which leaves the dictionary partly
            // filled and skips the callback.
            spaceCracksBuffModes.Add(temp.buff_id, temp);
        }
        // The callback runs only when the table was found and fully indexed.
        if (_loadFinishEvent != null)
        {
            _loadFinishEvent();
        }
    }

    public Table_SpaceCracksBuffModel GetSpaceCracksBuffModelById(int _id)
    {
        if (spaceCracksBuffModes.TryGetValue(_id, out var _model))
            return _model;
        return null;
    }

    public List<Table_SpaceCracksBuffModel> GetSpaceCracksBuffModelAll()
    {
        // Each call to OrderBy starts a new sort, and LINQ ordering is stable. The result is
        // therefore sorted by buff_group, with currency_type kept as the order within a group. For
        // example, rows (group 2, currency 1), (1, 2), (1, 1) come out as (1,1), (1,2), (2,1).
        return spaceCracksBuffModes.Values.OrderBy(l=>l.currency_type).OrderBy(l=>l.buff_group).ToList();
    }
}
