/*
 * Loads the peerage table into Datas, keyed by level. For each row, PauseProperty turns the
 * positive add_* bonuses into PropertiesDict entries keyed by property id. The class then answers
 * lookups by level, by accumulated integral, for the max level and for a level's name. ClearData
 * only forwards to HKPeerageManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKPeerageDataManager : HKSingletonMonoBehaviour<HKPeerageDataManager>
{
    public Dictionary<int, PeerageModel> Datas = new Dictionary<int, PeerageModel>();

    public void LoadAllData(Action _onLoad = null)
    {
        if (string.IsNullOrEmpty("DataBaseTables/juewei"))
        {
            HKDebug.Log("爵位数据为空");
            return;
        }
        // The config loader comes first and Resources is the fallback. Unlike the guide loaders,
        // when no table loads at all this method still clears Datas and calls _onLoad, which
        // leaves Datas empty.
        HKTablePeerageModel table = HKResLoad.GetInstance().LoadConfig("juewei") as HKTablePeerageModel;
        if(table==null)
        {
            table = Resources.Load<HKTablePeerageModel>("DataBaseTables/juewei");
        }

        Datas.Clear();
        if (null != table)
        {
            if (table.Datas.Count > 0)
            {
                for (int i = 0; i < table.Datas.Count; i++)
                {
                    PeerageModel _data = table.Datas[i];
                    if (_data == null)
                        continue;
                    // The first row for a level is kept. Duplicates are skipped before
                    // PauseProperty, so their bonuses are never converted.
                    if (!Datas.ContainsKey(_data.level))
                    {
                        PauseProperty(ref _data);
                        Datas.Add(_data.level, _data);
                    }

                }
            }
        }
        if (_onLoad != null)
        {
            _onLoad();
        }
    }

    /// <summary>
    /// Zero and negative bonuses add no entry. For example, add_attack 50 with add_hp 0 adds only
    /// ATTACK → 50.
    /// </summary>
    public void PauseProperty(ref PeerageModel _model)
    {
        if (_model.add_attack > 0)
            _model.PropertiesDict.Add(HKSpritePropertyDefine.ATTACK, _model.add_attack);

        if (_model.add_crit > 0)
            _model.PropertiesDict.Add(HKSpritePropertyDefine.CRT, _model.add_crit);

        if (_model.add_crit_magnification > 0)
            _model.PropertiesDict.Add(HKSpritePropertyDefine.CRT_MAGNIFICATION, _model.add_crit_magnification);

        if (_model.add_crit_magnification_reduction > 0)
            _model.PropertiesDict.Add(HKSpritePropertyDefine.CRT_MAGNIFICATION_REDUCTION, _model.add_crit_magnification_reduction);

        if (_model.add_crit_resistance > 0)
            _model.PropertiesDict.Add(HKSpritePropertyDefine.CRT_RESISTANCE, _model.add_crit_resistance);

        if (_model.add_defence > 0)
            _model.PropertiesDict.Add(HKSpritePropertyDefine.DEFENCE, _model.add_defence);

        if (_model.add_fire > 0)
            _model.PropertiesDict.Add(HKSpritePropertyDefine.ELMENT_FIRE, _model.add_fire);

        if (_model.add_hp > 0)
            _model.PropertiesDict.Add(HKSpritePropertyDefine.MAX_HP, _model.add_hp);

        if (_model.add_ice > 0)
            _model.PropertiesDict.Add(HKSpritePropertyDefine.ELMENT_ICE, _model.add_ice);

        if (_model.add_light > 0)
            _model.PropertiesDict.Add(HKSpritePropertyDefine.ELMENT_LIGHT, _model.add_light);

        if (_model.add_poison > 0)
            _model.PropertiesDict.Add(HKSpritePropertyDefine.ELMENT_POISON, _model.add_poison);

        if (_model.add_thunder > 0)
            _model.PropertiesDict.Add(HKSpritePropertyDefine.ELMENT_THUNDER, _model.add_thunder);

        if (_model.add_turned_time > 0)
            _model.PropertiesDict.Add(HKSpritePropertyDefine.TURNED_LIFE_TIME, _model.add_turned_time);

        if (_model.add_wind > 0)
            _model.PropertiesDict.Add(HKSpritePropertyDefine.ELMENT_WIND, _model.add_wind);
    }

    /// <summary>
    /// Expects Datas to enumerate rows in ascending need_integral order, and stops at the first row
    /// whose requirement is above the value. For example, with requirements 0, 100 and 300, a value
    /// of 250 returns the 100 row. A value below the first requirement returns null.
    /// </summary>
    public PeerageModel GetDataByIntegral(int _integralValue)
    {
        PeerageModel result = null;

        foreach (PeerageModel model in Datas.Values)
        {
            if (_integralValue >= model.need_integral)
            {
                result = model;
            }
            else
            {
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Returns the number of rows, which equals the top level only when levels run contiguously
    /// from 1.
    /// </summary>
    public int GetMaxLevel()
    {
        return Datas.Count;
    }

    public PeerageModel GetPeerageModelByLevel(int _Level)
    {
        if (Datas.ContainsKey(_Level))
            return Datas[_Level];
        return null;
    }

    /// <summary>
    /// Returns an empty string when no row has that level.
    /// </summary>
    public string GetPeerageNameByLevel(int _Level)
    {
        PeerageModel model = GetPeerageModelByLevel(_Level);

        if (model != null)
            return model.name_i18n;

        return string.Empty;
    }

    /// <summary>
    /// Leaves Datas untouched and only clears HKPeerageManager's data.
    /// </summary>
    public void ClearData()
    {
        HKPeerageManager.GetInstance().ClearData();
    }
}
