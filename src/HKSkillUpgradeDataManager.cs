/*
 * Groups skill upgrade rows by skill id, each group sorted by ascending level, and answers level
 * and max-level queries from those groups. LoadAllSkillUpgradeData fills the map from the config
 * loader or Resources, logs the group count and ids, then calls the optional callback. Lookups
 * treat a level as a position in the sorted group, not as a match on the level field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class HKSkillUpgradeDataManager : HKSingletonMonoBehaviour<HKSkillUpgradeDataManager>
{
    public delegate void LoadSkillUpgradeFinishHandle();

    private readonly Dictionary<int, List<HKSkillUpgradeBaseData>> m_skillUpgrades = new Dictionary<int, List<HKSkillUpgradeBaseData>>();

    public void LoadAllSkillUpgradeData(Action _loadFinishEvent = null)
    {
        if (string.IsNullOrEmpty("DataBaseTables/skill_upgrade"))
        {
            return;
        }
        // The map is emptied before loading, so an early return on an empty table leaves no
        // upgrade data and skips the callback.
        m_skillUpgrades.Clear();
        HKTableSpellUpgradeModel models = (HKTableSpellUpgradeModel)HKResLoad.GetInstance().LoadConfig("skill_upgrade");

        if (models ==null)
        {
            models = Resources.Load<HKTableSpellUpgradeModel>("DataBaseTables/skill_upgrade");
        }

        if (models.Datas.Count <= 0)
        {
            HKDebug.Log("无法加载技能对象", "g", "HKDEBUG");
            return;
        }
        foreach (HKSkillUpgradeBaseData skillModel in models.Datas)
        {
            List<HKSkillUpgradeBaseData> skillUpgrades;
            if (!m_skillUpgrades.TryGetValue(skillModel.id, out skillUpgrades))
            {
                skillUpgrades = new List<HKSkillUpgradeBaseData>();
                m_skillUpgrades.Add(skillModel.id, skillUpgrades);
            }
            skillUpgrades.Add(skillModel);
            
        }

        foreach (KeyValuePair<int,List<HKSkillUpgradeBaseData>> item in m_skillUpgrades)
        {
            if (item.Value != null)
            {
                // Sorting by level is what lets GetKHkSkillUpgradeInfoById index the list by level
                // minus one.
                item.Value.Sort((_model, _otherModel) => _model.level.CompareTo(_otherModel.level));
            }
        }


        HKDebug.Log("技能升级数据 =" + m_skillUpgrades.Count, "g", "HKDEBUG");

        foreach (KeyValuePair<int, List<HKSkillUpgradeBaseData>> item in m_skillUpgrades)
        {
            HKDebug.Log("技能升级 element = " + item.Key, "g", "HKDEBUG");
        }
        if (_loadFinishEvent != null)
        {
            _loadFinishEvent();
        }
    }

    public HKSkillUpgradeBaseData GetKHkSkillUpgradeInfoById(int _skillId, int _skillLevel)
    {
        List<HKSkillUpgradeBaseData> skillUpgradeBaseDatas;
        // Level 0 is read as level 1, and level 3 of a 5-row skill gives its third row; level 6
        // falls through to the log and null.
        if (m_skillUpgrades.TryGetValue(_skillId, out skillUpgradeBaseDatas) && _skillLevel <= skillUpgradeBaseDatas.Count)
        {
            return skillUpgradeBaseDatas[_skillLevel==0?0:_skillLevel-1];
        }
        HKDebug.LogOrange("没找到：" + _skillId + " " + _skillLevel, "HKDEBUG");
        return null;
    }
    public int GetSkillMaxLevel(int _skillId)
    {
        List<HKSkillUpgradeBaseData> skillUpgradeBaseDatas;
        if (m_skillUpgrades.TryGetValue(_skillId, out skillUpgradeBaseDatas))
        {
            // The maximum level is the number of rows for the skill, not its largest level value,
            // and 0 for an unknown id.
            return skillUpgradeBaseDatas.Count;
        }

        return 0;
    }
}
