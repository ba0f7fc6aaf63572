/*
 * Loads the dungeon label table into a dictionary keyed by label_id, taking it from HKResLoad's
 * config or else from a Resources asset at DungeonLabelItem.PATH, and looks items up by id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKDungeonLabelDataManager : HKSingletonMonoBehaviour<HKDungeonLabelDataManager>
{

    public readonly Dictionary<int, DungeonLabelItem> DungeonLabelDic = new Dictionary<int, DungeonLabelItem>();

    public void LoadAllData(Action _loadFinishEvent = null)
    {
        if (String.IsNullOrEmpty(DungeonLabelItem.PATH)) return;

        DungeonLabelDic.Clear();

        HKTableDungeonLabel table = (HKTableDungeonLabel)HKResLoad.GetInstance().LoadConfig("dungeon_label");
        if (null == table)
         	table = Resources.Load<HKTableDungeonLabel>(DungeonLabelItem.PATH);
        if (null == table)
        {
            HKDebug.Log("无法加载技能对象", "g", HKDebug.HKDEBUG);
            return;
        }
        foreach (DungeonLabelItem itemDB in table.Datas)
        {
            // Dictionary.Add throws on a repeated label_id, which stops the load before the
            // callback runs.
            DungeonLabelDic.Add(itemDB.label_id, itemDB);
        }
        if (null != _loadFinishEvent)
            _loadFinishEvent();
    }

    public DungeonLabelItem GetDunongeLabelItemById(int _id)
    {
        DungeonLabelItem item = null;
        // An absent id leaves item at null, so both returns give null in that case.
        if (DungeonLabelDic.TryGetValue(_id, out item))
        {
            return item;
        }
        return item;
    }
}
