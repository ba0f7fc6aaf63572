using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 迷失神殿人数计算
/// </summary>
[Serializable]
public class HKDungeonMercenOutputModel : HKScriptableObject<Table_DungeonMercenOutput>
{
	/// <summary>
	/// Column names pulled from the server table.
	/// </summary>
	public static string[] dungeonMercenOutputModelSyncFields = new string[] {
		"id",
		"min_power",
		"max_power",
		"output1",
		"output1_max",
	};
	
	public List<Table_DungeonMercenOutput> Datas = new List<Table_DungeonMercenOutput>();

	/// <summary>
	/// 设置侧调用客户端主键，参数将会使用GetPrimaryNameByServer重新读取
	/// </summary>
	/// <returns>The primary name by server.</returns>
	public override string GetPrimaryNameByServer()
	{
		return "id";
	}

	protected override List<Table_DungeonMercenOutput> GetDatas()
	{
		return Datas;
	}
}

/// <summary>
/// 迷失神殿
/// </summary>
[Serializable]
public class Table_DungeonMercenOutput : HKDataModelInterface
{
	/// <summary>
	/// Resources路径
	/// </summary>
	public const string PATH = "DataBaseTables/dungeon_mercen_output";

	/// <summary>
	/// Each row covers a min_power..max_power range of combat power.
	/// </summary>
	public int id;

	/// <summary>
	/// 战力最小值
	/// </summary>
	public int min_power;

	/// <summary>
	/// 战力最大值
	/// </summary>
	public int max_power;

	/// <summary>
	/// 人数增幅
	/// </summary>
	public int output1;

	/// <summary>
	/// 增幅上限
	/// </summary>
	public int output1_max;


	/// <summary>
	/// 物品字典
	/// </summary>
	public int PRIMARY_KEY
	{
		get
		{
			return id;
		}
		set
		{
			id = value;
		}
	}

	/// <summary>
	/// ASSIST_KEY
	/// </summary>
	public int ASSIST_KEY
	{
		// Plain auto property; the table has no assist column.
		get;
		set;
	}

	/// <summary>
	/// 生成本地物品字典UID
	/// </summary>
	public string LUID
	{
		get { return this.id.ToString(); }
		// Writes are ignored; LUID always follows id.
		set { }
	}

	/// <summary>
	/// 本地结算方法
	/// </summary>
	/// <param name="_filedName"></param>
	/// <param name="_fieldValue"></param>
	/// <returns></returns>
	public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
	{
		return false;
	}
}
