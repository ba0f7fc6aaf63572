/*
 * Loads the trial skill table keyed by skill id. Each row's comma-separated diamond costs are
 * parsed into an integer list before the row is stored, so rows returned by the getters already
 * carry the parsed list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HKShilianSkillModelManager : HKSingletonMonoBehaviour<HKShilianSkillModelManager> {
   readonly Dictionary<int, Table_ShilianSkillModel> shilianModes = new Dictionary<int, Table_ShilianSkillModel>();

    public void LoadAllData(System.Action _loadFinishEvent = null)
    {
        if (string.IsNullOrEmpty("DataBaseTables/shilian_skill"))
        {
            return;
        }

        shilianModes.Clear();

        HKTableShilianSkillModel table = (HKTableShilianSkillModel)HKResLoad.GetInstance().LoadConfig("shilian_skill");
        if (table == null)
            table = Resources.Load<HKTableShilianSkillModel>("DataBaseTables/shilian_skill");
        if (table == null)
        {
            HKDebug.Log("无法加载技能对象", "g", "HKDEBUG");
            return;
        }
        foreach (Table_ShilianSkillModel tempModel in table.Datas)
        {
            // Parsing runs before Add, so a row that fails to parse is never stored.
            SetSkillClearCDDiamonds(tempModel);
            shilianModes.Add(tempModel.id, tempModel);
        }
        if (_loadFinishEvent != null)
        {
            _loadFinishEvent();
        }
    }


    /// <summary>
    /// Reuses the row's list when it exists, so every call rebuilds it from skill_diamond instead
    /// of appending. For example, "10,20,50" gives [10, 20, 50]. An empty string leaves an empty
    /// list. A piece that is not a number, such as the empty piece after a trailing comma, makes
    /// Convert.ToInt32 throw.
    /// </summary>
    public void SetSkillClearCDDiamonds(Table_ShilianSkillModel _tempModel)
    {
        if (_tempModel.skillClearCDDaimonds == null)
            _tempModel.skillClearCDDaimonds = new List<int>();
        _tempModel.skillClearCDDaimonds.Clear();

        if (_tempModel.skill_diamond.Length == 0)
        {
            return;
        }

        string[] temps = (_tempModel.skill_diamond.Split(','));

        for (int i = 0; i < temps.Length; i++)
        {

            _tempModel.skillClearCDDaimonds.Add(Convert.ToInt32(temps[i]));
        }
    }

    /// <summary>
    /// 根据ID查找数据值
    /// </summary>
    public Table_ShilianSkillModel GetShilianSkillModelById(int _id)
    {
        Table_ShilianSkillModel tempModel;

        if (shilianModes.TryGetValue(_id, out tempModel))
        {
            return tempModel;
        }
        return null;
    }
    /// <summary>
    /// Returns a fresh list copy in dictionary order.
    /// </summary>
    public List<Table_ShilianSkillModel> GetShilianSkillModelAll()
    {

        return shilianModes.Values.ToList();
    }

}
