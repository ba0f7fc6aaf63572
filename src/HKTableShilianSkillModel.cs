/*
 * Trial skill table: HKTableShilianSkillModel stores Table_ShilianSkillModel rows in Datas and
 * returns that list from GetDatas; each row is keyed by id, with LUID as the id text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class HKTableShilianSkillModel : HKScriptableObject<Table_ShilianSkillModel>
{
    
	public List<Table_ShilianSkillModel> Datas = new List<Table_ShilianSkillModel>();

	public static string[] shilianSkillModeSyncFields = new string[]{
	"id","icon","cool_time","param","continued_time","skill_diamond","skill_name_i18n","skill_des_i18n","skill_tips_i18n"
	};

	public override string GetAssistNameByServer(){ return null;}

	protected override List<Table_ShilianSkillModel> GetDatas() { return Datas; }

}

[Serializable]
public class Table_ShilianSkillModel : HKDataModelInterface
{
    public int id;
	public string icon;
	public int cool_time;
	public int param;
	public int continued_time;
	public string skill_diamond;
	/// <summary>
	/// Absent from shilianSkillModeSyncFields, and this class never assigns it; unlike
	/// skill_diamond it is a list rather than a raw string.
	/// </summary>
	public List<int> skillClearCDDaimonds;
	public string skill_name_i18n;
	public string skill_des_i18n;
	public string skill_tips_i18n;


    public int PRIMARY_KEY {
        get { return id; }
        set { id = value; }
    }
    public int ASSIST_KEY { get; set; }

    public string LUID {
        get { return id.ToString(); }
        set { }
    }

    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }
}
