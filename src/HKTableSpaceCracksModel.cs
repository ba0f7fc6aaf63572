/*
 * Space crack difficulty table: each row is one difficulty with its localized name, icon and
 * attack_time, and the container returns its Datas list from GetDatas.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKTableSpaceCracksModel : HKScriptableObject<Table_SpaceCracksModel>
{
    
	public List<Table_SpaceCracksModel> Datas = new List<Table_SpaceCracksModel>();

	public static string[] spaceCracksModeSyncFields = new string[]{
	"difficulty","difficulty_name_i18n","icon","attack_time"
	};

	public override string GetAssistNameByServer(){ return null;}

	protected override List<Table_SpaceCracksModel> GetDatas() { return Datas; }

}

[Serializable]
public class Table_SpaceCracksModel : HKDataModelInterface
{
    public int difficulty;
	public string difficulty_name_i18n;
	public string icon;
	public int attack_time;


    /// <summary>
    /// The difficulty value itself is the key, so LUID is its text (difficulty 2 gives "2") and two
    /// rows with the same difficulty would share one LUID.
    /// </summary>
    public int PRIMARY_KEY {
        get { return difficulty; }
        set { difficulty = value; }
    }
    public int ASSIST_KEY { get; set; }

    public string LUID {
        get { return difficulty.ToString(); }
        set { }
    }

    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }
}
