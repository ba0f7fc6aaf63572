/*
 * Space crack buff table: rows keyed by buff_id, each carrying a buff_group, a currency type and
 * amount, and two localized text keys. The container has no [Serializable] attribute, returns its
 * Datas list from GetDatas and names no assist column.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKTableSpaceCracksBuffModel : HKScriptableObject<Table_SpaceCracksBuffModel>
{
    
	public List<Table_SpaceCracksBuffModel> Datas = new List<Table_SpaceCracksBuffModel>();

	public static string[] spaceCracksBuffModeSyncFields = new string[]{
	"buff_id","buff_group","currency_type","currency_num","buff_des_i18n","buff_describe_i18n"
	};

	public override string GetAssistNameByServer(){ return null;}

	protected override List<Table_SpaceCracksBuffModel> GetDatas() { return Datas; }

}

[Serializable]
public class Table_SpaceCracksBuffModel : HKDataModelInterface
{
    public int buff_id;
	public int buff_group;
	public int currency_type;
	public int currency_num;
	public string buff_des_i18n;
	public string buff_describe_i18n;


    public int PRIMARY_KEY {
        get { return buff_id; }
        set { buff_id = value; }
    }
    /// <summary>
    /// Not bound to buff_group; only buff_id feeds PRIMARY_KEY and LUID, so buffs sharing a group
    /// still need distinct buff_id values.
    /// </summary>
    public int ASSIST_KEY { get; set; }

    public string LUID {
        get { return buff_id.ToString(); }
        set { }
    }

    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }
}
