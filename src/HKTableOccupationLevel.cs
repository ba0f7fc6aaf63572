/*
 * Defines the occupation-level table. HKTableOccupationLevel holds its rows in Datas and returns
 * them through GetDatas. Each Table_OccupationLevel row is keyed by occupation_id as primary key
 * and level as assist key, so one occupation has one row per level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class HKTableOccupationLevel : HKScriptableObject<Table_OccupationLevel> {
    public List<Table_OccupationLevel> Datas = new List<Table_OccupationLevel>();
    /// <summary>
    /// Names every public field of Table_OccupationLevel except next_level_exp_str.
    /// </summary>
    public static string[] OccupationLevelSyncFields = new string[] { "occupation_id", "level", "next_level_exp", "hp", "sp", "def", "atk", "crt", "crt_resistance", "crt_magnification", "crt_magnification_reduction", "skill_point", "move_speed", "turned_time" };
    /// <summary>
    /// The two column names returned here match the fields behind PRIMARY_KEY and ASSIST_KEY in the
    /// row type.
    /// </summary>
    public override string GetPrimaryNameByServer()
    {
        return "occupation_id";
    }
    public override string GetAssistNameByServer()
    {
        return "level";
    }
    protected override List<Table_OccupationLevel> GetDatas()
    {
        return Datas;
    }
    public HKTableOccupationLevel(){
	}
}
[Serializable]
public class Table_OccupationLevel :HKDataModelInterface{
	public int occupation_id ;
	public int level ;
    public long next_level_exp;
    public string next_level_exp_str;
	public int hp ;
	public int sp ;
	public int def ;
	public int atk ;
	public int crt ;
	public int crt_resistance ;
	public int crt_magnification ;
	public int crt_magnification_reduction ;
	public int skill_point ;
	public float move_speed;
	public float turned_time;

    public int PRIMARY_KEY
    {
        get
        {
            return occupation_id;
        }

        set
        {
            occupation_id = value;
        }
    }

    public int ASSIST_KEY
    {
        get
        {
            return level;
        }

        set
        {
            level = value;
        }
    }

    /// <summary>
    /// Joins both keys, so occupation 3 at level 12 gives "3_12"; the setter ignores its value.
    /// </summary>
    public string LUID
    {
        get
        {
            return occupation_id + "_" + level; 
        }
        set
        {
        }
    }

    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }
}
