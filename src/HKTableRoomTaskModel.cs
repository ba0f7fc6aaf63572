/*
 * Room task table: a serializable container whose Datas list holds Table_RoomTaskModel rows and is
 * handed to the generic base through GetDatas, plus the row type itself, keyed by id.
 * roomTaskModeSyncFields names the same eight columns the row declares as public fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class HKTableRoomTaskModel : HKScriptableObject<Table_RoomTaskModel>
{
    
	public List<Table_RoomTaskModel> Datas = new List<Table_RoomTaskModel>();

	public static string[] roomTaskModeSyncFields = new string[]{
	"id","type","logic_type","logic_value","clean_time","name_i18n","des_i18n","monster_level_offset"
	};

	public override string GetAssistNameByServer(){ return null;}

	protected override List<Table_RoomTaskModel> GetDatas() { return Datas; }

}

[Serializable]
public class Table_RoomTaskModel : HKDataModelInterface
{
    public int id;
	public int type;
	public int logic_type;
	public string logic_value;
	public int clean_time;
	public string name_i18n;
	public string des_i18n;
	public int monster_level_offset;


    public int PRIMARY_KEY {
        get { return id; }
        set { id = value; }
    }
    /// <summary>
    /// Not tied to any field, so it keeps whatever value was last assigned and starts at 0.
    /// </summary>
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
