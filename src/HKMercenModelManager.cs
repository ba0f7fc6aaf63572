/*
 * Mercenary table cache indexed by mercenary id and then star. It loads the "mercen" config,
 * falling back to a Resources asset, and its lookup falls back to the lowest star when the exact
 * star is missing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 佣兵表, 按佣兵id和星级
/// </summary>
public class HKMercenModelManager : HKSingletonMonoBehaviour<HKMercenModelManager>
{
    /// <summary>
    /// Outer key is the mercenary id, inner key is the star, and each value is the row.
    /// </summary>
    private Dictionary<int, Dictionary<int, HKMercenModel>> mercenModels = new Dictionary<int, Dictionary<int, HKMercenModel>>();

    public void LoadAllMercenDatas(Action _onLoad)
    {
        HKTableMercenModel table = (HKTableMercenModel)HKResLoad.GetInstance().LoadConfig("mercen");
        //使用Resources拖
        if (table == null)
        {
            table = Resources.Load<HKTableMercenModel>("DataBaseTables/mercen");
        }
        // Cleared before the null check, so a failed load leaves the cache empty.
        mercenModels.Clear();
        if (table != null)
        {
            foreach (HKMercenModel _model in table.Datas)
            {
                Dictionary<int, HKMercenModel> stars;
                if (!mercenModels.TryGetValue(_model.id, out stars))
                {
                    stars = new Dictionary<int, HKMercenModel>();
                    mercenModels.Add(_model.id, stars);
                }
                // When an id and star pair repeats, only the first row is kept.
                if (!stars.ContainsKey(_model.star))
                {
                    stars.Add(_model.star, _model);
                }
            }
        }
        // The callback runs even when no table was loaded.
        if (_onLoad != null)
        {
            _onLoad();
        }
    }

    /// <summary>
    /// 没有该星级时取该佣兵最低星级的一行; 没有该佣兵返回null
    /// </summary>
    public HKMercenModel GetMercenSpellModel(int _mercenId, int _star)
    {
        Dictionary<int, HKMercenModel> stars;
        if (!mercenModels.TryGetValue(_mercenId, out stars) || stars.Count == 0)
        {
            return null;
        }
        HKMercenModel model;
        if (stars.TryGetValue(_star, out model))
        {
            return model;
        }
        // Scans for the smallest star. For example, with stars {3, 5} and a request for star 4,
        // the row for star 3 is returned.
        int minStar = int.MaxValue;
        foreach (int star in stars.Keys)
        {
            minStar = Math.Min(minStar, star);
        }
        return stars[minStar];
    }
}
