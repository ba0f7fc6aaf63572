/*
 * Strengthening table: rows keyed by id that link an item model, a level limit and a property id
 * to a float value. The container, not marked [Serializable], names id as the primary column and
 * none as assist, and declares no sync-field list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKTableStrengthenModel : HKScriptableObject<HKTableStrengthenItem>
{
    
	public List<HKTableStrengthenItem> Datas = new List<HKTableStrengthenItem>();

	public override string GetPrimaryNameByServer(){ return "id";}

	public override string GetAssistNameByServer(){ return null;}

	protected override List<HKTableStrengthenItem> GetDatas() { return Datas; }

}

[Serializable]
public class HKTableStrengthenItem : HKDataModelInterface
{
    public int id;
	public int type;
	public int item_model_id;
	public int level_limit;
	public int property_id;
	public float value;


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
