/*
 * Holds guild_fuli_up rows in Datas, which GetDatas returns. Rows are keyed by level, and each has
 * next_level_exp, diamond_add and a des_i18n text key.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class HKTableGuildFuliUpModel : HKScriptableObject<Table_GuildFuliUpModel>
{
	public List<Table_GuildFuliUpModel> Datas = new List<Table_GuildFuliUpModel>();
    /// <summary>
    /// Lists the four column names in declaration order.
    /// </summary>
    public static string[] guildFuliUpModelSyncFields = { "level", "next_level_exp", "diamond_add", "des_i18n" };

    protected override List<Table_GuildFuliUpModel> GetDatas()
    {
        return Datas;
    }
}


//Table_GuildFuliUpModel对应guild_fuli_up.xls表
[Serializable]
public class Table_GuildFuliUpModel : HKDataModelInterface
{
	public int level;
	public int next_level_exp;
	/// <summary>
	/// Stored as float, unlike the other numeric columns, so fractional table values such as 0.5
	/// are kept as they are.
	/// </summary>
	public float diamond_add;
	public string des_i18n;
	//自定义 Field结束

    public int PRIMARY_KEY
    {
        get { return level; }
        set { level = value; }
    }

    public int ASSIST_KEY { get; set; }
    //service sync使用，作为unique ID，一般是填PRIMARY_KEY
    public string LUID
    {
        // E.g. level 4 gives "4"; the setter drops any assigned value.
        get { return level.ToString(); }
        set { }
    }

    //根据 serverfiled 赋值 ，可以初始化 modle里 服务器没有 仅客户端使用的字段
    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }
}
