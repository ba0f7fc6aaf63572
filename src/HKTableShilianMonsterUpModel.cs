/*
 * Trial monster stat growth: a container exposing its Datas list to the base through GetDatas, and
 * a row keyed by monster_id whose bonuses are doubles. The container names monster_id as its
 * primary column and no assist column; shilianModeSyncFields lists all ten row fields, including
 * type and add_movespeed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class HKTableShilianMonsterUpModel : HKScriptableObject<Table_ShilianMonsterUpModel>
{
    
	public List<Table_ShilianMonsterUpModel> Datas = new List<Table_ShilianMonsterUpModel>();

	public static string[] shilianModeSyncFields = new string[]{
	"monster_id","type","add_attack","add_defense","add_movespeed","add_maxhp","add_crit","add_crit_resistance","add_crit_magnification","add_crit_magnification_reduction"
	};

	public override string GetPrimaryNameByServer(){ return "monster_id";}

	public override string GetAssistNameByServer(){ return null;}

	protected override List<Table_ShilianMonsterUpModel> GetDatas() { return Datas; }

}

[Serializable]
public class Table_ShilianMonsterUpModel : HKDataModelInterface
{
    public int monster_id;
	public int type;
	public double add_attack;
	public double add_defense;
	public double add_movespeed;
	public double add_maxhp;
	public double add_crit;
	public double add_crit_resistance;
	public double add_crit_magnification;
	public double add_crit_magnification_reduction;


    public int PRIMARY_KEY {
        get { return monster_id; }
        set { monster_id = value; }
    }
    /// <summary>
    /// An auto-property bound to no field; since no assist column is named, it holds only what is
    /// assigned to it.
    /// </summary>
    public int ASSIST_KEY { get; set; }

    public string LUID {
        get { return monster_id.ToString(); }
        set { }
    }

    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }
}
