/*
 * Holds guild_log rows in Datas, which GetDatas returns. Each row is keyed by id and has a
 * param_number and a log_content_i18n text key.
 */
using System;
using System.Collections.Generic;

public class HKTableGuildLogModel : HKScriptableObject<Table_GuildLogModel>
{
	public List<Table_GuildLogModel> Datas = new List<Table_GuildLogModel>();
    /// <summary>
    /// Lists the three column names in declaration order.
    /// </summary>
    public static string[] guildLogModelSyncFields = {"id", "param_number", "log_content_i18n"};

    protected override List<Table_GuildLogModel> GetDatas()
    {
        return Datas;
    }
}


//Table_GuildLogModel对应guild_log.xls表
[Serializable]
public class Table_GuildLogModel : HKDataModelInterface
{
	public int id;
	public int param_number;
	public string log_content_i18n;
	//自定义 Field结束

    public int PRIMARY_KEY
    {
        // Assigning PRIMARY_KEY rewrites id, and LUID then follows it.
        get { return id; }
        set { id = value; }
    }

    public int ASSIST_KEY { get; set; }
    //service sync使用，作为unique ID，一般是填PRIMARY_KEY
    public string LUID
    {
        // E.g. id 101 gives "101"; the setter drops any assigned value.
        get { return id.ToString(); }
        set { }
    }

    //根据 serverfiled 赋值 ，可以初始化 modle里 服务器没有 仅客户端使用的字段
    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }
}
