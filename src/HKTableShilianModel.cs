/*
 * Trial table container and its row type. HKTableShilianModel keeps the rows in the serialized
 * Datas list and returns that same list from GetDatas, so edits to Datas are what the base class
 * works with. Each row is keyed by id alone, and shilianModeSyncFields lists the row's twenty-one
 * public field names in declaration order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class HKTableShilianModel : HKScriptableObject<Table_ShilianModel>
{
    
	public List<Table_ShilianModel> Datas = new List<Table_ShilianModel>();

	public static string[] shilianModeSyncFields = new string[]{
	"id","shilian_name_i18n","instance_config_id","free_enter_count","cost_sp","open_level","max_level","monster_group","monster_init_level","monster_add_level","interval_group","interval_group_add_level","lowest_reward","group_reward","stage_reward","stage_add_reward","jump_group_diamo","jump_group_limit","jump_reduce_group","jump_group_cooltime","boss_id"
	};

	/// <summary>
	/// Returns null, so no assist column is named; this matches the row, whose ASSIST_KEY is an
	/// auto-property bound to no field.
	/// </summary>
	public override string GetAssistNameByServer(){ return null;}

	protected override List<Table_ShilianModel> GetDatas() { return Datas; }

}

[Serializable]
public class Table_ShilianModel : HKDataModelInterface
{
    public int id;
	public string shilian_name_i18n;
	public int instance_config_id;
	public int free_enter_count;
	public int cost_sp;
	public int open_level;
	public int max_level;
	public int monster_group;
	public int monster_init_level;
	public int monster_add_level;
	public int interval_group;
	public int interval_group_add_level;
	public int lowest_reward;
	public int group_reward;
	public int stage_reward;
	public int stage_add_reward;
	public int jump_group_diamo;
	public int jump_group_limit;
	public int jump_reduce_group;
	public int jump_group_cooltime;
	public int boss_id;


    public int PRIMARY_KEY {
        get { return id; }
        set { id = value; }
    }
    public int ASSIST_KEY { get; set; }

    /// <summary>
    /// The setter discards its value and LUID is always derived from id, e.g. id 12 gives "12".
    /// </summary>
    public string LUID {
        get { return id.ToString(); }
        set { }
    }

    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }
}
