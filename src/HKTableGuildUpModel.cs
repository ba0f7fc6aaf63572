/*
 * Holds guild_up rows in Datas, which GetDatas returns. Each row is keyed by level and carries
 * member caps, the experience for the next level and three parallel sets of donation amounts. Next
 * to the table columns, each row owns a PlaceMaxNumDic dictionary that the table columns do not
 * fill.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class HKTableGuildUpModel : HKScriptableObject<Table_GuildUpModel>
{
    /// <summary>
    /// Names the 21 integer columns in the order they are declared; placeMaxNumDic is not listed.
    /// </summary>
    public static string[] guildUpModelSyncFields =
    {
        "level", "position_0_number", "position_1_number", "position_2_number", "position_3_number",
        "position_4_number", "position_5_number",
        "max_member_number", "next_level_exp", "donate_gold_number", "donate_diamond1_number",
        "donate_diamond2_number", "donate_gold_guild_add_exp", "donate_gold_guild_add_jitian",
        "donate_gold_role_add_gongxian",
        "donate_diamond1_guild_add_exp", "donate_diamond1_guild_add_jitian", "donate_diamond1_role_add_gongxian",
        "donate_diamond2_guild_add_exp",
        "donate_diamond2_guild_add_jitian", "donate_diamond2_role_add_gongxian"
    };

    public List<Table_GuildUpModel> Datas = new List<Table_GuildUpModel>();

    protected override List<Table_GuildUpModel> GetDatas()
    {
        return Datas;
    }
}


//Table_GuildUpModel对应guild_up.xls表
[Serializable]
public class Table_GuildUpModel : HKDataModelInterface
{
    public int level;
    /// <summary>
    /// position_0_number to position_5_number are six separate fields, not an array, so another
    /// position needs both a new field and a new entry in guildUpModelSyncFields.
    /// </summary>
    public int position_0_number;
    public int position_1_number;
    public int position_2_number;
    public int position_3_number;
    public int position_4_number;
    public int position_5_number;
    public int max_member_number;

    public int next_level_exp;
    /// <summary>
    /// The donation columns form three groups, gold, diamond1 and diamond2. Each group has a number
    /// plus guild exp, guild jitian and role gongxian amounts, and the three groups mirror each
    /// other field by field.
    /// </summary>
    public int donate_gold_number;
    public int donate_diamond1_number;
    public int donate_diamond2_number;
    public int donate_gold_guild_add_exp;
    public int donate_gold_guild_add_jitian;
    public int donate_gold_role_add_gongxian;
    public int donate_diamond1_guild_add_exp;
    public int donate_diamond1_guild_add_jitian;
    public int donate_diamond1_role_add_gongxian;
    public int donate_diamond2_guild_add_exp;
    public int donate_diamond2_guild_add_jitian;
    public int donate_diamond2_role_add_gongxian;
    //自定义 Field结束

    private Dictionary<int, int> placeMaxNumDic = new Dictionary<int, int>();

    public int PRIMARY_KEY
    {
        get { return level; }
        set { level = value; }
    }

    /// <summary>
    /// Exposes the private placeMaxNumDic, which starts empty for every row and gets no entries
    /// from this class. The setter replaces the whole dictionary, so code holding the old reference
    /// keeps the old one.
    /// </summary>
    public Dictionary<int, int> PlaceMaxNumDic
    {
        get => placeMaxNumDic;
        set => placeMaxNumDic = value;
    }

    public int ASSIST_KEY { get; set; }

    //service sync使用，作为unique ID，一般是填PRIMARY_KEY
    public string LUID
    {
        // E.g. level 5 gives "5"; the setter drops any assigned value.
        get { return level.ToString(); }
        set { }
    }

    //根据 serverfiled 赋值 ，可以初始化 modle里 服务器没有 仅客户端使用的字段
    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }
}
