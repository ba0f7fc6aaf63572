/*
 * Loads the module-open table, first through HKResLoad and then from Resources, and keys its rows
 * by model_id cast to a module type. LoadAllData must run before lookups; until then, a lookup
 * returns null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 功能模块开启表, 按模块id
/// </summary>
public class HKModuleOpenManager : HKSingletonMonoBehaviour<HKModuleOpenManager>
{
    public Dictionary<HKModuleDefine.moduleType, Table_ModuleOpenModel> Data = new Dictionary<HKModuleDefine.moduleType, Table_ModuleOpenModel>();

    public void LoadAllData(Action _onLoad)
    {
        HKTableModuleOpenModel table = (HKTableModuleOpenModel)HKResLoad.GetInstance().LoadConfig("module_open");
        //使用Resources拖
        if (table == null)
        {
            table = Resources.Load<HKTableModuleOpenModel>("DataBaseTables/module_open");
        }
        // Clearing happens before the null check, so a reload that finds no table leaves the
        // dictionary empty.
        Data.Clear();
        if (table != null)
        {
            foreach (Table_ModuleOpenModel _model in table.Datas)
            {
                // When rows share a model_id, the first one read is kept and later ones are
                // skipped, so Add never throws.
                if (!Data.ContainsKey((HKModuleDefine.moduleType)_model.model_id))
                {
                    Data.Add((HKModuleDefine.moduleType)_model.model_id, _model);
                }
            }
        }
        if (_onLoad != null)
        {
            _onLoad();
        }
    }

    /// <summary>
    /// 没有该模块时返回null
    /// </summary>
    public Table_ModuleOpenModel GetModuleOpenDataByModuleId(HKModuleDefine.moduleType _moduleId)
    {
        Table_ModuleOpenModel model = null;
        Data.TryGetValue(_moduleId, out model);
        return model;
    }
}
