/*
 * Holds guild_boss_config rows in Datas, which GetDatas returns. Each row has spawn coordinates,
 * reward amounts, item strings and a '#'-separated boss_coordinate string. The row's public
 * parseParam() must be called after the string fields are filled to turn boss_coordinate into
 * boss_coordinate_vector; until then the vector keeps its default of zero.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
[Serializable]
public class HKTableGuildBossConfigModel : HKScriptableObject<Table_GuildBossConfigModel>
{
    /// <summary>
    /// Lists the 13 table column names, one per serialized field except boss_coordinate_vector,
    /// which is derived locally.
    /// </summary>
    public static string[] guildBossConfigModeSyncFields = {"id", "level", "monster_model_id", "is_boss", "bron_x", "bron_y", "bron_z", "gold", "diamond", "banggong", "items", "items_goods", "boss_coordinate"};
    public List<Table_GuildBossConfigModel> Datas = new List<Table_GuildBossConfigModel>();
    
    public override string GetAssistNameByServer()
    {
        return null;
    }
    
    protected override List<Table_GuildBossConfigModel> GetDatas()
    {
        return Datas;
    }
}


//Table_GuildBossConfigModel对应guild_boss_config.xls表
[Serializable]
public  class Table_GuildBossConfigModel :HKDataModelInterface
{
	public int id;
	public int level;
	public int monster_model_id;
	public int is_boss;
	public float bron_x;
	public float bron_y;
	public float bron_z;
	public int gold;
	public int diamond;
	public int banggong;
	public string items;
	public string items_goods;
	public string boss_coordinate;
	/// <summary>
	/// Filled only by parseParam(), never read from the table.
	/// </summary>
	public UnityEngine.Vector3 boss_coordinate_vector;

	//自定义 Field结束
	public void parseParam()
	{
		// Overwrites the vector from the current boss_coordinate, so it must be called again
		// whenever that string changes.
		boss_coordinate_vector = parseParam(boss_coordinate);

	}
	/// <summary>
	/// Reads the first three '#'-separated parts as x, y and z using invariant culture with
	/// thousands separators allowed. For example, "12.5#0#-3" gives (12.5, 0, -3) and "1,200#0#0"
	/// gives (1200, 0, 0); any parts after the third are ignored.
	/// </summary>
	private UnityEngine.Vector3 parseParam(string fields)
	{
		UnityEngine.Vector3 vector = UnityEngine.Vector3.zero;
		string[] arr = fields.Split('#');
		// Fewer than three parts, e.g. "4#5" or an empty string, logs and yields the zero vector.
		if (arr.Length<3)
		{
			HKDebug.Log("fields length < 3");
			vector = new UnityEngine.Vector3(0,0,0);
			return vector;
		}
		float f1;
		float f2;
		float f3;
		// All three parts must parse. If any one fails, e.g. "1#x#3", the result is the zero
		// vector, not a partly filled one.
		if (float.TryParse(arr[0], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out f1) && float.TryParse(arr[1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out f2) && float.TryParse(arr[2], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out f3))
		{
			vector = new UnityEngine.Vector3(f1,f2,f3);
		}
		else
		{
			HKDebug.Log(fields+" parse error");
			vector = new UnityEngine.Vector3(0,0,0);
		}
		return vector;
	}

    public int PRIMARY_KEY
    {
        get { return id; }
        set { id = value; }
    }

    public int ASSIST_KEY { get; set; }
    //service sync使用，作为unique ID，一般是填PRIMARY_KEY
    public string LUID
    {
        get { return id.ToString(); }
        set { }
    }

    //根据 serverfiled 赋值 ，可以初始化 modle里 服务器没有 仅客户端使用的字段
    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }
}
