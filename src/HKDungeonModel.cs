using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 迷失神殿表
/// </summary>
[Serializable]
public class HKTableDungeonModel : HKScriptableObject<Table_DungeonModel>
{
	/// <summary>
	/// level is the key, so there is no id column.
	/// </summary>
	public static string[] dungeonModeSyncFields = new string[] {
		"level",
		"name_i18n",
        "study_level",
        "study_mondy",
        "study_desc_i18n",
        "curr_level_desc_i18n",
        "study_gather_mondy",
        "open_room_count",
        "set_max_mercen_num",
        "set_max_trap_num",
        "trap1_output",
        "trap1_output_max",
        "protection_time",
        "icon"
    };

    /// <summary>
    /// One row per room level.
    /// </summary>
    public List<Table_DungeonModel> Datas = new List<Table_DungeonModel>();

    /// <summary>
    /// 设置侧调用客户端主键，参数将会使用GetPrimaryNameByServer重新读取
    /// </summary>
    /// <returns>The primary name by server.</returns>
    public override string GetPrimaryNameByServer()
    {
        // The server key is level, matching PRIMARY_KEY and LUID.
        return "level";
    }

    protected override List<Table_DungeonModel> GetDatas()
	{
		return Datas;
	}
}

/// <summary>
/// 迷失神殿条目
/// </summary>
[Serializable]
public class Table_DungeonModel : HKDataModelInterface
{
	/// <summary>
	/// Resources路径
	/// </summary>
	public const string PATH = "DataBaseTables/dungeon_model";

	/// <summary>
	/// 房间等级
	/// </summary>
	public int level;
	/// <summary>
	/// 名字
	/// </summary>
	public string name_i18n;
    /// <summary>
    /// 学习需要人物等级
    /// </summary>
    public int study_level;
    /// <summary>
    /// 学习需要金币
    /// </summary>
    public int study_mondy;
    /// <summary>
    /// 学习后提升的描述
    /// </summary>
    public string study_desc_i18n;
    /// <summary>
    /// 房间等级效果
    /// </summary>
    public string curr_level_desc_i18n;
    /// <summary>
    /// 获取该房间已经积累的收益需要的金币
    /// </summary>
    public int study_gather_mondy;
    /// <summary>
    /// 发放按钮的按键数量
    /// </summary>
    public int open_room_count;
    /// <summary>
    /// 队伍内正常出战的最大人数
    /// </summary>
    public int set_max_mercen_num;
    /// <summary>
    /// 队伍内正常出战的最大佣兵数量
    /// </summary>
    public int set_max_trap_num;
    /// <summary>
    /// 陷阱在当前等级下基础产出
    /// </summary>
    public int trap1_output;
    /// <summary>
    /// 陷阱在当前等级下单次最大产出上限
    /// </summary>
    public int trap1_output_max;
    /// <summary>
    /// 保护期
    /// </summary>
    public int protection_time;
    /// <summary>
    /// 陷阱列表图标
    /// </summary>
    public string icon;

    /// <summary>
    /// 房间等级
    /// </summary>
    public int PRIMARY_KEY
	{
		get
		{
			return level;
		}
		set
		{
			level = value;
		}
	}

	public int ASSIST_KEY
	{
		// Plain auto property; the table has no assist column.
		get;
		set;
	}

	/// <summary>
	/// 生成本地房间等级字典UID
	/// </summary>
	public string LUID
	{
		// Writes are ignored; LUID always follows level.
		get { return this.level.ToString(); }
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
