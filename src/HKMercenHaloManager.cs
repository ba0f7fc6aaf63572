/*
 * Halo table cache indexed by halo id and then level. It loads the "mercen_halo" config and falls
 * back to a Resources asset when the config load returns null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 佣兵光环表, 按光环id和等级
/// </summary>
public class HKMercenHaloManager : HKSingletonMonoBehaviour<HKMercenHaloManager>
{
    /// <summary>
    /// Outer key is the halo id, inner key is the level, and each value is the table row.
    /// </summary>
    private Dictionary<int, Dictionary<int, HKMercenHalo>> datas = new Dictionary<int, Dictionary<int, HKMercenHalo>>();

    public void LoadAllMercenData(Action _onLoad)
    {
        HKTableMercenHaloModel table = (HKTableMercenHaloModel)HKResLoad.GetInstance().LoadConfig("mercen_halo");
        //使用Resources拖
        if (table == null)
        {
            table = Resources.Load<HKTableMercenHaloModel>("DataBaseTables/mercen_halo");
        }
        // Clearing here happens even if both loads fail, so a reload with no table leaves the
        // cache empty.
        datas.Clear();
        if (table != null)
        {
            foreach (HKMercenHalo _model in table.Datas)
            {
                Dictionary<int, HKMercenHalo> levels;
                if (!datas.TryGetValue(_model.id, out levels))
                {
                    levels = new Dictionary<int, HKMercenHalo>();
                    datas.Add(_model.id, levels);
                }
                // If a table has the same id and level twice, the first row is kept and later ones
                // are ignored.
                if (!levels.ContainsKey(_model.level))
                {
                    levels.Add(_model.level, _model);
                }
            }
        }
        // The callback runs whether or not a table was found.
        if (_onLoad != null)
        {
            _onLoad();
        }
    }

    /// <summary>
    /// 没有该行时返回null
    /// </summary>
    public HKMercenHalo GetMercenHaloById(int _id, int _level)
    {
        Dictionary<int, HKMercenHalo> levels;
        HKMercenHalo model = null;
        if (datas.TryGetValue(_id, out levels))
        {
            levels.TryGetValue(_level, out model);
        }
        return model;
    }
}
