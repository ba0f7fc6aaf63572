/*
 * Holds the room monster upgrade rows in Datas, lists the fields to sync and names monster_id as
 * the primary key column; no assist key column name is set here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class HKTableRoomMonsterUpModel : HKScriptableObject<HKRoomMonsterUpModel>
{
    public List<HKRoomMonsterUpModel> Datas = new List<HKRoomMonsterUpModel>();
    public static string[] syncFields = new string[] { "monster_id", "monster_name", "add_attack", "add_defense", "add_maxhp","add_crit","add_crit_resistance","add_crit_magnification","add_crit_magnification_reduction" };
    protected override List<HKRoomMonsterUpModel> GetDatas()
    {
        return Datas;
    }
    public override string GetPrimaryNameByServer()
    {
        return "monster_id";
    }
}
