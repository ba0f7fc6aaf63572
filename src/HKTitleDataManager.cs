/*
 * Loads the title table into a dictionary by id and turns each row's positive stat bonuses into
 * its PropertiesDict. It also registers a unit for every row with HKTitleManager's TitleData,
 * grouped by view_type. GetTitleModelById is the lookup that TitleData and TitleUnit use for every
 * unit access. ClearData empties the manager's groups and then reloads, so both stores are rebuilt
 * together.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKTitleDataManager : HKSingletonMonoBehaviour<HKTitleDataManager>
{
    public Dictionary<int, TitleModel> Datas = new Dictionary<int, TitleModel>();

    public void LoadAllData(System.Action _onLoad = null)
    {
        if (string.IsNullOrEmpty("DataBasetables/title_name_data"))
        {
            HKDebug.Log("爵位数据为空", "g", "HKDEBUG");
        }
        else
        {
            HKTableTitleModel hkTableTitleModel = (HKTableTitleModel)HKResLoad.GetInstance().LoadConfig("title_name_data");
            if (null == (Object)hkTableTitleModel)
                hkTableTitleModel = Resources.Load<HKTableTitleModel>("DataBasetables/title_name_data");
            // The dictionary is cleared only after the table is resolved. If neither source yields
            // a table, it stays empty and _onLoad still runs.
            this.Datas.Clear();
            HKDebug.Log("称号数据加载", "g", "HKDEBUG");
            if (null != (Object)hkTableTitleModel && hkTableTitleModel.Datas.Count > 0)
            {
                for (int index = 0; index < hkTableTitleModel.Datas.Count; ++index)
                {
                    TitleModel data = hkTableTitleModel.Datas[index];
                    if (data != null)
                    {
                        // Only the first row for an id is stored and parsed, which keeps
                        // PauseProperty from adding the same keys twice. AddUnit is still called
                        // for every non-null row.
                        if (!this.Datas.ContainsKey(data.id))
                        {
                            this.PauseProperty(ref data);
                            this.Datas.Add(data.id, data);
                        }
                        HKSingletonMonoBehaviour<HKTitleManager>.GetInstance().data.AddUnit(data);
                    }
                }
            }
            if (null == _onLoad)
                return;
            _onLoad();
        }
    }

    /// <summary>
    /// Copies each positive add_* field into PropertiesDict under its sprite property key and skips
    /// zero and negative values. For example, add_attack 50 and add_hp 0 yield only ATTACK → 50.
    /// Add throws on an existing key, so each model must pass through once.
    /// </summary>
    public void PauseProperty(ref TitleModel _model)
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
        if (_model.add_wind <= 0)
            return;
        _model.PropertiesDict.Add(HKSpritePropertyDefine.ELMENT_WIND, _model.add_wind);
    }

    public TitleModel GetTitleModelById(int _id)
    {
        // 0 and -1 mean no title and return null without logging. UnInstallTitle sets the shown id
        // to 0.
        if (_id == 0 || _id == -1)
            return null;
        TitleModel titleModel;
        if (this.Datas.TryGetValue(_id, out titleModel))
            return titleModel;
        HKDebug.Error("没有找到称号：" + _id, "HKDEBUG");
        return null;
    }

    public void ClearData()
    {
        HKDebug.Log("称号数据清除", "g", "HKDEBUG");
        // Groups are cleared before the reload so AddUnit can re-add each unit without a duplicate
        // id in a group's Children.
        HKSingletonMonoBehaviour<HKTitleManager>.GetInstance().ClearData();
        this.LoadAllData(null);
    }
}
