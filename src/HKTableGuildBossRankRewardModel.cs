/*
 * Holds guild_boss_rank_reward rows in Datas, which GetDatas returns; each row has gold, diamond,
 * gongxian and an items string. Rows are keyed by rank. PRIMARY_KEY maps straight onto rank, so
 * assigning it renumbers the row.
 */
using System;
using System.Collections.Generic;
[Serializable]
public class HKTableGuildBossRankRewardModel : HKScriptableObject<Table_GuildBossRankRewardModel>
{
    /// <summary>
    /// Lists the five column names in declaration order; the third is gongxian, where the level
    /// reward table has banggong.
    /// </summary>
    public static string[] modeSyncFields = {"rank", "gold", "diamond", "gongxian", "items"};
	public List<Table_GuildBossRankRewardModel> Datas = new List<Table_GuildBossRankRewardModel>();
    public override string GetAssistNameByServer()
    {
        return null;
    }
    
    protected override List<Table_GuildBossRankRewardModel> GetDatas()
    {
        return Datas;
    }
}


//Table_GuildBossRankRewardModel对应guild_boss_rank_reward.xls表
[Serializable]
public  class Table_GuildBossRankRewardModel :HKDataModelInterface
{
	public int rank;
	public int gold;
	public int diamond;
	public int gongxian;
	public string items;
	//自定义 Field结束

    public int PRIMARY_KEY
    {
        get { return rank; }
        set { rank = value; }
    }

    public int ASSIST_KEY { get; set; }
    //service sync使用，作为unique ID，一般是填PRIMARY_KEY
    public string LUID
    {
        // E.g. rank 3 gives "3"; the setter drops any assigned value.
        get { return rank.ToString(); }
        set { }
    }

    //根据 serverfiled 赋值 ，可以初始化 modle里 服务器没有 仅客户端使用的字段
    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }
}
