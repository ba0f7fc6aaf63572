/*
 * Serialized table asset for ladder rewards. HKTiantiReward hands its rows to the base class
 * through GetDatas and declares no assist key, and each HKTiantiRewardItem is keyed by id.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKTiantiReward : HKScriptableObject<HKTiantiRewardItem>
{
    public List<HKTiantiRewardItem> Datas = new List<HKTiantiRewardItem>();

	public override string GetAssistNameByServer()
	{
		return null;
	}
    protected override List<HKTiantiRewardItem> GetDatas()
    {
        return Datas;
    }
}

[System.Serializable]
public class HKTiantiRewardItem : HKDataModelInterface
{
    public int id;
	public int rank_min;
	public int rank_max;
	public int diamond_value;
	public int honor_value;
	public int title_integral_value;
	public string chest_icon;

	/// <summary>
	/// PRIMARY_KEY is an alias for id, so setting it changes id.
	/// </summary>
	public int PRIMARY_KEY 
	{ 
		get{ return id;} 
		set{id = value;}
	}
	public int ASSIST_KEY { get; set; }
	
	/// <summary>
	/// LUID is id as a string; its setter does nothing.
	/// </summary>
	public string LUID
	{
		get { return id.ToString(); }
		set { }
	}

	/// <summary>
	/// Returns false for every field name and value.
	/// </summary>
	public bool CompatibleLocalFiled(string _filedName, System.Object _fieldValue)
	{
		return false;
	}
}
