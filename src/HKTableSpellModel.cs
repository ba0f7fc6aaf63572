/*
 * Spell table: HKTableSpellModel holds HKSpellDataBase rows keyed by id, naming id as the primary
 * server column and none as assist. Each row mixes table columns, many kept as raw strings such as
 * runes, next_spells and skill_type, with the runtime collections RunesList, NextSpellDic and
 * SpellTypeList and the IsNormalAttack flag. This class starts those as empty or false and never
 * derives them from the strings. The key properties are virtual, so a subclass can change how rows
 * are identified.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class HKTableSpellModel : HKScriptableObject<HKSpellDataBase>
{
    
	public List<HKSpellDataBase> Datas = new List<HKSpellDataBase>();

	/// <summary>
	/// Lists column names matching the row's fields; effect_i18n is a row field that does not
	/// appear in this list.
	/// </summary>
	public static string[] spellSyncFields = new string[]{
	"isactive_skills","id","skill_name_i18n","occupation_id","create_learn","skill_key","skill_icon","attack_sound","attack_role_sound","hit_sound","attack_effects","hit_effects","unlock_level","operation_style","target","attack_type","attack_param","attack_move","ready_time","continued_time","cool_time","special_skill_cool_time","option_prioritylevel","consum_mp","consum_hp","shake_id","attack_back_type","attack_back_distance","die_attack_fly","ratio","plus","des_i18n","combo_index","next_spells","request_state_id","animation_info","spell_attack_distance","skill_type","priority","runes","attackParam1","tips_i18n"
	};

	public override string GetPrimaryNameByServer(){ return "id";}

	public override string GetAssistNameByServer(){ return null;}

	protected override List<HKSpellDataBase> GetDatas() { return Datas; }

}

[Serializable]
public class HKSpellDataBase : HKDataModelInterface
{
    public int isactive_skills;
	public int id;
	public string skill_name_i18n;
	public int occupation_id;
	public bool create_learn;
	public int skill_key;
	public string skill_icon;
	public string attack_sound;
	public string attack_role_sound;
	public string hit_sound;
	public string attack_effects;
	public string hit_effects;
	public int unlock_level;
	public int operation_style;
	public int target;
	public int attack_type;
	public string attack_param;
	public int attack_move;
	public int ready_time;
	public float continued_time;
	public int cool_time;
	public int special_skill_cool_time;
	public int option_prioritylevel;
	public int consum_mp;
	public int consum_hp;
	public int shake_id;
	public int attack_back_type;
	public int attack_back_distance;
	public int die_attack_fly;
	public float ratio;
	public float plus;
	public string des_i18n;
    public string effect_i18n;
	public int combo_index;
	public string next_spells;
	public int request_state_id;
	public string animation_info;
	public int spell_attack_distance;
	public string skill_type;
	public int priority;
	public string attackParam1;
	public string runes;
	public string tips_i18n;

    bool isNormalAttack = false; //本技能是否为普通攻击

    public bool IsNormalAttack
    {
        get { return isNormalAttack; }
        set { isNormalAttack = value; }
    }

    /// <summary>
    /// Initialized empty rather than null, so callers can iterate it before anything is added.
    /// </summary>
    List<int> runesList = new List<int>();  //技能符文列表

    public List<int> RunesList
    {
        get { return runesList; }
        set { runesList = value; }
    }

    Dictionary<int, float> nextSpellDic = new Dictionary<int, float>();  //连招数据 key -技能id  value - 时间

    /// <summary>
    /// The setter swaps the whole dictionary, so code still holding the old reference will not see
    /// later changes.
    /// </summary>
    public Dictionary<int, float> NextSpellDic
    {
        get { return nextSpellDic; }
        set { nextSpellDic = value; }
    }

    List<int> spellTypeList = new List<int>();  //技能类型

    public List<int> SpellTypeList
    {
        get { return spellTypeList; }
        set { spellTypeList = value; }
    }

    #region 数据接口重载

    public virtual int PRIMARY_KEY
    {
        get { return id; }
        set { id = value; }
    }

    /// <summary>
    /// Not tied to any field, unlike PRIMARY_KEY; a subclass can override it to bind one.
    /// </summary>
    public virtual int ASSIST_KEY { get; set; }

    public virtual string LUID
    {
        // Built from id only: id 1005 gives "1005"; the setter drops its input.
        get { return id.ToString(); }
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
