/*
 * Passive skill table with one row per skill id and level. The container only exposes Datas
 * through GetDatas and overrides neither server column name. Each row binds PRIMARY_KEY to id and
 * ASSIST_KEY to level, so the pair identifies a row, and skillPassiveSyncFields names all
 * twenty-six row fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class HKTableSkillPassiveModel : HKScriptableObject<HKSkill_passiveModel>
{
    
	public List<HKSkill_passiveModel> Datas = new List<HKSkill_passiveModel>();

	public static string[] skillPassiveSyncFields = new string[]{
	"id","level","stage","skill_name_i18n","des_i18n","effect_i18n","occupation_id","create_learn","unlock_level","upgrade_role_level_limit","study_mondy","study_diamond","study_item_id","study_item_num","study_skill_point","skill_icon","add_type","add_attack","add_defense","add_movespeed","add_maxhp","add_turned_time","add_crit","add_crit_resistance","add_crit_magnification","add_crit_magnification_reduction"
	};

	protected override List<HKSkill_passiveModel> GetDatas() { return Datas; }

}

[Serializable]
public class HKSkill_passiveModel : HKDataModelInterface
{
    public int id;
	public int level;
	public bool stage;
	public string skill_name_i18n;
	public string des_i18n;
	public string effect_i18n;
	public int occupation_id;
	public bool create_learn;
	public int unlock_level;
	public int upgrade_role_level_limit;
	public int study_mondy;
	public int study_diamond;
	public int study_item_id;
	public int study_item_num;
	public int study_skill_point;
	public string skill_icon;
	public int add_type;
	public double add_attack;
	public double add_defense;
	public double add_movespeed;
	public double add_maxhp;
	public double add_crit;
	public double add_crit_resistance;
	public double add_crit_magnification;
	public double add_crit_magnification_reduction;
	/// <summary>
	/// A float while the other bonuses are doubles; it sits between add_maxhp and add_crit in the
	/// sync list even though it is declared last.
	/// </summary>
	public float add_turned_time;
	

    public int PRIMARY_KEY {
        get { return id; }
        set { id = value; }
    }
    /// <summary>
    /// Writing ASSIST_KEY rewrites level itself.
    /// </summary>
    public int ASSIST_KEY { 
		get { return level; }
		set { level = value; }
    }

    /// <summary>
    /// Joins both keys: id 201 at level 3 gives "201_3".
    /// </summary>
    public string LUID {
        get { return id + "_" + level; }
        set { }
    }

    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }
}
