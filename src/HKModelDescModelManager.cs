/*
 * Description text cache indexed by id. It loads "model_desc" with a Resources fallback, and
 * GetContent_i18nById turns an enum id into its localized text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 说明文字表, 按id (CommonTools.ModelDescEnum)
/// </summary>
public class HKModelDescModelManager : HKSingletonMonoBehaviour<HKModelDescModelManager>
{
    /// <summary>
    /// Key is the description id; the enum values are cast to int to look rows up.
    /// </summary>
    private Dictionary<int, TableModelDescModel> descs = new Dictionary<int, TableModelDescModel>();

    public void LoadAllData(Action _onLoad)
    {
        HKTableModelDescModel table = (HKTableModelDescModel)HKResLoad.GetInstance().LoadConfig("model_desc");
        //使用Resources拖
        if (table == null)
        {
            table = Resources.Load<HKTableModelDescModel>("DataBaseTables/model_desc");
        }
        descs.Clear();
        if (table != null)
        {
            foreach (TableModelDescModel _model in table.Datas)
            {
                // For a repeated id, the first row is kept.
                if (!descs.ContainsKey(_model.id))
                {
                    descs.Add(_model.id, _model);
                }
            }
        }
        // The callback runs even when no table loaded.
        if (_onLoad != null)
        {
            _onLoad();
        }
    }

    /// <summary>
    /// 没有该id时返回null
    /// </summary>
    public TableModelDescModel GetModelDescTableById(int _id)
    {
        TableModelDescModel model = null;
        descs.TryGetValue(_id, out model);
        return model;
    }

    /// <summary>
    /// 没有该id时返回空串
    /// </summary>
    public string GetContent_i18nById(CommonTools.ModelDescEnum _id)
    {
        TableModelDescModel model = GetModelDescTableById((int)_id);
        // Callers get text directly and never null, even for an unknown id.
        return model == null ? string.Empty : model.content_i18n;
    }
}
