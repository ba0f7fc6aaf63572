/*
 * Loads the power config table into a list, preferring the config loader and falling back to
 * Resources, and finds rows by property_id. LoadAllData must run before lookups, which otherwise
 * return null.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKPowerConfigModelDataManager : HKSingletonMonoBehaviour<HKPowerConfigModelDataManager>
{
    private List<Table_PowerConfigModel> m_PowerConfigModelList = new List<Table_PowerConfigModel>();

    /// <summary>
    /// Appends to the list without clearing it, so calling this again duplicates entries; _onLoad
    /// is invoked once loading finishes, whether or not the table was found.
    /// </summary>
    public void LoadAllData(System.Action _onLoad)
    {
        if (string.IsNullOrEmpty("DataBaseTables/power_config"))
            return;
        // The loader takes the short table name, while the Resources fallback needs the full path
        // under Resources.
        HKTablePowerConfigModel hkTablePowerConfigModel = (HKTablePowerConfigModel)HKResLoad.GetInstance().LoadConfig("power_config");
        if (hkTablePowerConfigModel == null)
            hkTablePowerConfigModel = Resources.Load<HKTablePowerConfigModel>("DataBaseTables/power_config");
        if (hkTablePowerConfigModel == null)
        {
            HKDebug.Log("无法加载技能对象", "g", "HKDEBUG");
        }
        else
        {
            using (List<Table_PowerConfigModel>.Enumerator enumerator = hkTablePowerConfigModel.Datas.GetEnumerator())
            {
                while (enumerator.MoveNext())
                    this.m_PowerConfigModelList.Add(enumerator.Current);
            }
        }
        if (_onLoad != null)
            _onLoad();
    }

    /// <summary>
    /// Linear scan that returns the first row with a matching property_id, or null. After repeated
    /// loads the earliest copy is the one found.
    /// </summary>
    public Table_PowerConfigModel GeTablePowerConfigModel(int _id)
    {
        Table_PowerConfigModel powerConfigModel = null;
        for (int index = 0; index < this.m_PowerConfigModelList.Count; ++index)
        {
            powerConfigModel = this.m_PowerConfigModelList[index];
            if (powerConfigModel.property_id == _id)
                return powerConfigModel;
        }
        return null;
    }
}
