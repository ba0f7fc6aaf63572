/*
 * Holds guild_boss_level_reward rows in Datas, which GetDatas returns; each row has gold, diamond,
 * banggong and an items string. Rows are keyed by level, not by an id. PRIMARY_KEY reads and
 * writes level, and LUID is level as text.
 */
using System;
using System.Collections.Generic;
[Serializable]
public class HKTableGuildBossLevelRewardModel : HKScriptableObject<Table_GuildBossLevelRewardModel>
{
	public List<Table_GuildBossLevelRewardModel> Datas = new List<Table_GuildBossLevelRewardModel>();
    /// <summary>
    /// Lists the five column names in the same order as the row's declared fields.
    /// </summary>
    public static string[] modeSyncFields = {"level", "gold", "diamond", "banggong", "items"};

    public override string GetAssistNameByServer()
    {
        return null;
    }
    
    protected override List<Table_GuildBossLevelRewardModel> GetDatas()
    {
        return Datas;
    }
}


//Table_GuildBossLevelRewardModel对应guild_boss_level_reward.xls表
[Serializable]
public  class Table_GuildBossLevelRewardModel :HKDataModelInterface
{
	public int level;
	public int gold;
	public int diamond;
	public int banggong;
	public string items;
	//自定义 Field结束

    public int PRIMARY_KEY
    {
        // Assigning PRIMARY_KEY rewrites level itself, so the row's key and its level value can
        // never differ.
        get { return level; }
        set { level = value; }
    }

    public int ASSIST_KEY { get; set; }
    //service sync使用，作为unique ID，一般是填PRIMARY_KEY
    public string LUID
    {
        // E.g. level 10 gives "10"; the setter drops any assigned value.
        get { return level.ToString(); }
        set { }
    }

    //根据 serverfiled 赋值 ，可以初始化 modle里 服务器没有 仅客户端使用的字段
    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }
}
