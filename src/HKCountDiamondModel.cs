using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 药品花费钻石表
/// </summary>
[Serializable]
public class HKTableCountDiamondModel : HKScriptableObject<Table_CountDiamondModel>
{
	/// <summary>
	/// Column names pulled from the server table; each column is a diamond price for one feature.
	/// </summary>
	public static string[] countDiamondModeSyncFields = new string[] {
		"id",
		"mishi",
		"shilian",
		"time_fam",
        "sp",
        "vigor",
		"doom",
		"guild_shop",
		"guild_boss_relive",
		"guild_boss",
        "dungeon_match_diamond",
        "diamond_buy_gold",
        "space_cracks_relive_diamond",
    };

	/// <summary>
	/// Prices for one row are read by id; each field is a separate cost.
	/// </summary>
	public List<Table_CountDiamondModel> Datas = new List<Table_CountDiamondModel>();
    
	protected override List<Table_CountDiamondModel> GetDatas()
	{
		return Datas;
	}
}

/// <summary>
/// 药品花费钻石条目
/// </summary>
[Serializable]
public class Table_CountDiamondModel : HKDataModelInterface
{
    /// <summary>
    /// 药品ID
    /// </summary>
	public int id;
    /// <summary>
    /// 迷失花费钻石数量
    /// </summary>
	public int mishi;

    /// <summary>
    /// 试炼之地花费钻石数量
    /// </summary>
	public int shilian;
    /// <summary>
    /// 时光旅行花费钻石数量
    /// </summary>
	public int time_fam;
    /// <summary>
    /// 行动力回复钻石单价
    /// </summary>
	public int sp;
	/// <summary>
	/// 公会商店刷新
	/// </summary>
	public int guild_shop;
	/// <summary>
	/// 毁灭之塔
	/// </summary>
	public int doom;
    /// <summary>
    /// 活力恢复
    /// </summary>
    public int vigor;

    /// <summary>
    /// 公会BOSS 重生需要钻石
    /// </summary>
    public int guild_boss_relive;

    /// <summary>
    /// 公会BOSS 进入需要钻石
    /// </summary>
    public int guild_boss;
	/// <summary>
	/// 竞技场匹配需要的钻石
	/// </summary>
    public int dungeon_match_diamond;
    /// <summary>
    /// 购买金币需要的钻石
    /// </summary>
    public int diamond_buy_gold;

    /// <summary>
    /// 裂隙使用回城术需要的钻石
    /// </summary>
    public int space_cracks_relive_diamond;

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
		// Writes are ignored; LUID always follows id.
		get { return this.id.ToString(); }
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
