/*
 * Star-upgrade table cache indexed by grade and then star. Rows come from "mercen_star_upgrade",
 * or from the Resources copy when the config load gives null, and lookups need an exact grade and
 * star match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 佣兵升星表, 按品级和星级
/// </summary>
public class HKMercenStarUpgradeManager : HKSingletonMonoBehaviour<HKMercenStarUpgradeManager>
{
    /// <summary>
    /// Outer key is the grade, inner key is the star; note that the grade is the first key here,
    /// not a mercenary id.
    /// </summary>
    private Dictionary<int, Dictionary<int, Table_MercenStarUpgradeModel>> datas = new Dictionary<int, Dictionary<int, Table_MercenStarUpgradeModel>>();

    public void LoadAllData(Action _onLoad)
    {
        HKTableMercenStarUpgradeModel table = (HKTableMercenStarUpgradeModel)HKResLoad.GetInstance().LoadConfig("mercen_star_upgrade");
        //使用Resources拖
        if (table == null)
        {
            table = Resources.Load<HKTableMercenStarUpgradeModel>("DataBaseTables/mercen_star_upgrade");
        }
        // Cleared before loading, so a failed load leaves no data.
        datas.Clear();
        if (table != null)
        {
            foreach (Table_MercenStarUpgradeModel _model in table.Datas)
            {
                Dictionary<int, Table_MercenStarUpgradeModel> levels;
                if (!datas.TryGetValue(_model.grade, out levels))
                {
                    levels = new Dictionary<int, Table_MercenStarUpgradeModel>();
                    datas.Add(_model.grade, levels);
                }
                // For a repeated grade and star, the first row is kept.
                if (!levels.ContainsKey(_model.star))
                {
                    levels.Add(_model.star, _model);
                }
            }
        }
        // The callback runs even if nothing loaded.
        if (_onLoad != null)
        {
            _onLoad();
        }
    }

    /// <summary>
    /// 没有该行时返回null
    /// </summary>
    public Table_MercenStarUpgradeModel GetMercenStarUpgradeModel(int _grade, int _star)
    {
        Dictionary<int, Table_MercenStarUpgradeModel> levels;
        Table_MercenStarUpgradeModel model = null;
        if (datas.TryGetValue(_grade, out levels))
        {
            // If the grade exists but the star does not, model stays null.
            levels.TryGetValue(_star, out model);
        }
        return model;
    }
}
