/*
 * Skill upgrade table: one HKSkillUpgradeBaseData row per skill id and level, held in Datas and
 * returned from GetDatas. syncFields names all sixteen row fields. In each row, ratio and plus are
 * floats and level_max is a bool flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class HKTableSpellUpgradeModel : HKScriptableObject<HKSkillUpgradeBaseData>
{
    public List<HKSkillUpgradeBaseData> Datas = new List<HKSkillUpgradeBaseData>();
    public static string[] syncFields = new string[]{
    "id","level","stage","level_max","skill_name_i18n","skill_des_i18n","effect_i18n","study_level","study_skill","study_mondy","study_turned_item_num","study_item_id","study_item_num","ratio","plus","spellAttackDistance"
    };

	/// <summary>
	/// Returns the live Datas list, not a copy.
	/// </summary>
	protected override List<HKSkillUpgradeBaseData> GetDatas() { return Datas; }

}

[Serializable]
public class HKSkillUpgradeBaseData : HKDataModelInterface
{
    public int id;
    public int level;
    public bool stage;
    public bool level_max;
    public string skill_name_i18n;
    public string skill_des_i18n;
    public string effect_i18n;
    public int study_level;
    public int study_skill;
    public int study_mondy;
    public int study_turned_item_num;
    public int study_item_id;
    public int study_item_num;
    public float ratio;
    public float plus;
    public int spellAttackDistance;

    #region 数据接口重载
    public int PRIMARY_KEY
    {
        get { return id; }
        set { id = value; }
    }

    /// <summary>
    /// Bound to level, so the (id, level) pair identifies an upgrade step; assigning ASSIST_KEY
    /// rewrites level.
    /// </summary>
    public int ASSIST_KEY
    {
        get { return level; }
        set { level = value; }
    }

    public string LUID
    {
        // Skill 10 at level 4 yields "10_4".
        get { return id + "_" + level; }
        set { }
    }
    #endregion

    #region 兼容旧版本数据包
    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }
    #endregion
}
