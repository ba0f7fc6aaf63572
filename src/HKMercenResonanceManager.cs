/*
 * Resonance table cache indexed by resonance level. It loads "mercen_resonance" with a Resources
 * fallback. When loading it also writes the highest level into HKMercenNetData's per-grade
 * resonance cap.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 佣兵共鸣表, 按共鸣等级
/// </summary>
public class HKMercenResonanceManager : HKSingletonMonoBehaviour<HKMercenResonanceManager>
{
    /// <summary>
    /// Key is the resonance level, one row per level.
    /// </summary>
    private Dictionary<int, TableMercenResonanceModel> resonances = new Dictionary<int, TableMercenResonanceModel>();

    public void LoadAllData(Action _onLoad)
    {
        HKTableMercenResonanceModel table = (HKTableMercenResonanceModel)HKResLoad.GetInstance().LoadConfig("mercen_resonance");
        //使用Resources拖
        if (table == null)
        {
            table = Resources.Load<HKTableMercenResonanceModel>("DataBaseTables/mercen_resonance");
        }
        resonances.Clear();
        if (table != null)
        {
            foreach (TableMercenResonanceModel _model in table.Datas)
            {
                // For a repeated level, the first row wins.
                if (!resonances.ContainsKey(_model.level))
                {
                    resonances.Add(_model.level, _model);
                }
            }
            // 表中无品级列: 各品级(1-6)的共鸣上限都取表中最高等级
            for (int grade = 1; grade <= 6; grade++)
            {
                // For example, with levels 1–10 loaded, grades 1–6 all get a cap of 10. An empty
                // table sets them to 0; a null table leaves them unchanged.
                HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().mercenResonanceMaxLevel[grade] = resonances.Count == 0 ? 0 : System.Linq.Enumerable.Max(resonances.Keys);
            }
        }
        // The callback runs whether or not the table loaded.
        if (_onLoad != null)
        {
            _onLoad();
        }
    }

    /// <summary>
    /// 没有该等级时返回null
    /// </summary>
    public TableMercenResonanceModel GetModelDescTableById(int _level)
    {
        TableMercenResonanceModel model = null;
        resonances.TryGetValue(_level, out model);
        return model;
    }
}
