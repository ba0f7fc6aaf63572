/*
 * Loads the access_way config table into a dictionary keyed by row id and answers lookups from it.
 * LoadAllAccessWayData must run before GetItemFromInfo can find anything. Each load clears the
 * dictionary, tries HKResLoad first and falls back to a Resources asset, and calls
 * GetInstanceIdList on every row before storing it.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKAccessWayDataManager : HKSingletonMonoBehaviour<HKAccessWayDataManager>{
    Dictionary<int, HKAccessWayModelData> accessWayModelDatas = new Dictionary<int, HKAccessWayModelData>();
    public void LoadAllAccessWayData(System.Action _loadFinishEvent) {
        if (string.IsNullOrEmpty("DataBaseTables/access_way"))
        {
            return;
        }
        accessWayModelDatas.Clear();
        HKAccessWayModel models = (HKAccessWayModel)HKResLoad.GetInstance().LoadConfig("access_way");
        if (models == null)
        {
            // Fallback when HKResLoad returns no config: the bundled asset under Resources is used
            // instead.
            models = Resources.Load<HKAccessWayModel>("DataBaseTables/access_way");
        }
        // An empty table logs and returns early, so the finish callback is not invoked in that
        // case.
        if (models.Datas.Count <= 0) {
            HKDebug.Log("无法加载技能对象");
            return;
        }
        foreach (var item in models.Datas) {
            item.GetInstanceIdList();
            // Dictionary.Add throws on a repeated id, so ids in the table must be unique.
            accessWayModelDatas.Add(item.id, item);
        }

        if (_loadFinishEvent != null) { 
            _loadFinishEvent();
        }
    }

    public HKAccessWayModelData GetItemFromInfo(int id) {
        if (accessWayModelDatas.ContainsKey(id)) { 
            return accessWayModelDatas[id];
        }
        HKDebug.Error("找不到物品:" + id + "的产出信息");
        // Unknown ids log an error and return null, so callers must handle null.
        return null;
    }
}
