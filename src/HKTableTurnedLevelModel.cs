/*
 * Lists the server columns for turned-level rows and keeps those rows as HKTurnedDataBase entries
 * in a serializable asset. The rows are handed to the base through GetDatas, keyed by "id", with
 * no assist column.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// 变身等级数据
/// </summary>
[Serializable]
public class HKTableTurnedLevelModel : HKScriptableObject<HKTurnedDataBase>
{
    /// <summary>
    /// Every name here matches a public field of HKTurnedDataBase; the computed StarCount is not
    /// among them.
    /// </summary>
    public static string[] syncFields = new string[]
    {
        "id",           
        "next_id",       
        "root_type",    
        "turned_type",   
        "turned_progress",
        "turned_level",   
        "limit_role_level",
        "limit_soul_stone",
        "next_level_exp",  
        "add_exp_odds",    
        "next_level_odds", 
        "add_atk",         
        "add_crt",         
        "add_crt_magnification",
        "add_hp",          
        "add_def",        
        "add_crt_resistance",
        "add_crt_magnification_resistance",
        "name",            
        "name_i18n",       
        "add_elment_value",
        "open_conditions_ids",
        "turned_des",        
        "turned_des_i18n",   
        "power_type_value",
        "progress_des",      
        "progress_des_i18n",
    };

    public override string GetPrimaryNameByServer() { return "id"; }

    /// <summary>
    /// Null means no assist column name is supplied.
    /// </summary>
    public override string GetAssistNameByServer() { return null; }

    public List<HKTurnedDataBase> Datas = new List<HKTurnedDataBase>();
    protected override List<HKTurnedDataBase> GetDatas()
    {
        return Datas;
    }

}
