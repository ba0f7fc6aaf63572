/*
 * Random monster spawn settings for trials, stored as rows identified by the pair
 * (shilian_model_id, monster_group). The container names these two columns as primary and assist
 * through its overrides. The row maps PRIMARY_KEY and ASSIST_KEY onto the same two fields, so keys
 * read or written through the interface change the real data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class HKTableShilianMonsterRandomModel : HKScriptableObject<Table_ShilianMonsterRandomModel>
{
    
	public List<Table_ShilianMonsterRandomModel> Datas = new List<Table_ShilianMonsterRandomModel>();

	public static string[] syncFields = new string[]{
	"shilian_model_id","monster_group","interval_time","type1_min_count","type1_max_count","type2_min_count","type2_max_count","type3_min_count","type3_max_count","type4_min_count","type4_max_count"
	};

	public override string GetPrimaryNameByServer(){ return "shilian_model_id";}

	public override string GetAssistNameByServer(){ return "monster_group";}

	protected override List<Table_ShilianMonsterRandomModel> GetDatas() { return Datas; }

}

[Serializable]
public class Table_ShilianMonsterRandomModel : HKDataModelInterface
{
    public int shilian_model_id;
	public int monster_group;
	public int interval_time;
	public int type1_min_count;
	public int type1_max_count;
	public int type2_min_count;
	public int type2_max_count;
	public int type3_min_count;
	public int type3_max_count;
	public int type4_min_count;
	public int type4_max_count;


    public int PRIMARY_KEY {
        get { return shilian_model_id; }
        set { shilian_model_id = value; }
    }
    public int ASSIST_KEY {
        get { return monster_group; }
        set { monster_group = value; }
    }

    public string LUID {
        // Compound identifier: shilian_model_id 5 with monster_group 2 yields "5_2"; the setter
        // ignores its input.
        get { return shilian_model_id + "_" + monster_group; }
        set { }
    }

    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }
}
