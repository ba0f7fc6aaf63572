/*
 * Loads the magic-number config table and indexes its rows by grade in IdData. Data and PhaseData
 * are public, but LoadAllData fills only IdData. The table comes from the HKResLoad config or,
 * failing that, from the Resources asset, and _onLoad runs once filling is done.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


public class HKEquipMagicNumManager : HKSingletonMonoBehaviour<HKEquipMagicNumManager>
{
    //领域Pool 等级 Id结构
    public Dictionary<int, Dictionary<int, Table_MagicNumModel>> Data = new Dictionary<int, Dictionary<int, Table_MagicNumModel>>();
    //装备Id 类型的字典
    public Dictionary<int, Table_MagicNumModel> IdData = new Dictionary<int, Table_MagicNumModel>();
    //以领域为key 值的list 结构 - 等级-10 为索引
    public Dictionary<int, List<Table_MagicNumModel>> PhaseData = new Dictionary<int, List<Table_MagicNumModel>>();

    /// <summary>
    /// 拖数据接口
    /// </summary>
    /// <param name="_onLoad"></param>
    public void LoadAllData(Action _onLoad)
    {
        if (string.IsNullOrEmpty("DataBaseTables/equip_sophisticate_pro_num"))
        {
            return;
        }
        HKTableEquipMagicNumModel table = (HKTableEquipMagicNumModel)HKResLoad.GetInstance().LoadConfig("equip_sophisticate_pro_num");
        //使用Resources拖
        if (table == null)
        {
            // If this fallback also returns null, the Datas access below throws
            // NullReferenceException before _onLoad.
            table = Resources.Load<HKTableEquipMagicNumModel>("DataBaseTables/equip_sophisticate_pro_num");
        }

        if (table.Datas.Count > 0)
        {
            foreach (Table_MagicNumModel _model in table.Datas)
            {
                //按Id字典
                if (!IdData.ContainsKey(_model.grade))
                {
                    // The first row for each grade is kept and later duplicates are skipped. A
                    // repeated load adds only grades not already present.
                    IdData.Add(_model.grade, _model);
                }
            }
        }

        if (_onLoad != null)
        {
            _onLoad();
        }
    }

    /// <summary>
    /// The argument is matched against the grade key that LoadAllData used. Returns null when that
    /// grade is absent or nothing has been loaded yet.
    /// </summary>
    public Table_MagicNumModel GetDataById(int _quality)
    {
        Table_MagicNumModel _tableEquipMagicNumManager = null;
        if(IdData.TryGetValue(_quality,out _tableEquipMagicNumManager))
        {
            return _tableEquipMagicNumManager;
        }
        return null;
    }
}
