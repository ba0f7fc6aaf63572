/*
 * Loads the magic-limit config table into IdData keyed by level and answers lookups by level.
 * LoadAllData tries the HKResLoad config first, falls back to the Resources asset, then calls
 * _onLoad. GetDataById returns null before loading and for unknown levels.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class HKEquipMagicLimitManager : HKSingletonMonoBehaviour<HKEquipMagicLimitManager>
{
    //装备领域Id 类型的字典
    public Dictionary<int, Table_MagicLimitModel> IdData = new Dictionary<int,Table_MagicLimitModel>();


    /// <summary>
    /// 拖数据接口
    /// </summary>
    /// <param name="_onLoad"></param>
    public void LoadAllData(Action _onLoad)
    {
        if (string.IsNullOrEmpty("DataBaseTables/equip_sophisticate_pro_value"))
        {
            return;
        }
        // If both sources return null, table.Datas throws NullReferenceException and _onLoad never
        // runs.
        HKTableEquipMagicLimitModel table = (HKTableEquipMagicLimitModel)HKResLoad.GetInstance().LoadConfig("equip_sophisticate_pro_value");
        //使用Resources拖
        if (table == null)
        {
            table = Resources.Load<HKTableEquipMagicLimitModel>("DataBaseTables/equip_sophisticate_pro_value");
        }

        if (table.Datas.Count > 0)
        {
            foreach (Table_MagicLimitModel _model in table.Datas)
            {
                //按Id字典
                if (!IdData.ContainsKey(_model.level))
                {
                    // The first row for a level wins and later rows with the same level are
                    // ignored. Running the load again keeps the existing entries.
                    IdData.Add(_model.level, _model);
                }
            }
        }

        // _onLoad runs synchronously, after the dictionary is filled.
        if (_onLoad != null)
        {
            _onLoad();
        }
    }

    /// <summary>
    /// 根据Id获取对应的数据结构
    /// </summary>
    /// <param name="_level"></param>
    /// <returns></returns>
    public Table_MagicLimitModel GetDataById(int _level)
    {
        Table_MagicLimitModel _tableEquipMagicLimitManager = null;
        if(IdData.TryGetValue(_level, out _tableEquipMagicLimitManager))
        {
            return _tableEquipMagicLimitManager;
        }
        return null;
    }
}
