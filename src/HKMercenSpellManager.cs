/*
 * Skill table cache indexed by skill id and then skill level. It loads "mercen_skill" with a
 * Resources fallback; a lookup returns a row only when both keys match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 佣兵技能表, 按技能id和技能等级
/// </summary>
public class HKMercenSpellManager : HKSingletonMonoBehaviour<HKMercenSpellManager>
{
    /// <summary>
    /// Outer key is the skill id, inner key is skill_level.
    /// </summary>
    private Dictionary<int, Dictionary<int, HKMercenSpellModel>> datas = new Dictionary<int, Dictionary<int, HKMercenSpellModel>>();

    public void LoadAllMercenSpellDatas(Action _onLoad)
    {
        HKTableMercenSpellModel table = (HKTableMercenSpellModel)HKResLoad.GetInstance().LoadConfig("mercen_skill");
        //使用Resources拖
        if (table == null)
        {
            table = Resources.Load<HKTableMercenSpellModel>("DataBaseTables/mercen_skill");
        }
        // Cleared even when no table is found, which leaves lookups returning null.
        datas.Clear();
        if (table != null)
        {
            foreach (HKMercenSpellModel _model in table.Datas)
            {
                Dictionary<int, HKMercenSpellModel> levels;
                if (!datas.TryGetValue(_model.id, out levels))
                {
                    levels = new Dictionary<int, HKMercenSpellModel>();
                    datas.Add(_model.id, levels);
                }
                // For a repeated id and level, the first row is kept.
                if (!levels.ContainsKey(_model.skill_level))
                {
                    levels.Add(_model.skill_level, _model);
                }
            }
        }
        // The callback runs even when both loads return null.
        if (_onLoad != null)
        {
            _onLoad();
        }
    }

    /// <summary>
    /// 没有该行时返回null
    /// </summary>
    public HKMercenSpellModel GetMercenSpellModel(int _id, int _skill_level)
    {
        // There is no fallback to another level here, unlike the mercenary table lookup.
        Dictionary<int, HKMercenSpellModel> levels;
        HKMercenSpellModel model = null;
        if (datas.TryGetValue(_id, out levels))
        {
            levels.TryGetValue(_skill_level, out model);
        }
        return model;
    }
}
