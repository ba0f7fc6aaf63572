/*
 * Holds guild_m_c_donate rows in Datas, which GetDatas returns. Rows are keyed by mercen_chip_id
 * rather than an id column, and each has cd_applay, donate_fatigue_value and a donate_reward
 * string.
 */
using System;
using System.Collections.Generic;

public class HKTableGuildMCDonateModel : HKScriptableObject<TableGuildMCDonateModel>
{
    /// <summary>
    /// Lists the four column names in declaration order, starting with the key column.
    /// </summary>
    public static string[] guildGuildMCDonateModelSyncFields =
    {
        "mercen_chip_id", "cd_applay", "donate_fatigue_value", "donate_reward"
    };

    public List<TableGuildMCDonateModel> Datas = new List<TableGuildMCDonateModel>();

    protected override List<TableGuildMCDonateModel> GetDatas()
    {
        return Datas;
    }
}


//TableGuildMCDonateModel对应guild_m_c_donate.xls表
[Serializable]
public class TableGuildMCDonateModel : HKDataModelInterface
{
    public int mercen_chip_id;
    public int cd_applay;
    public int donate_fatigue_value;
    public string donate_reward;
    //自定义 Field结束

    public int PRIMARY_KEY
    {
        // The key is the chip id itself, so two rows with the same mercen_chip_id share one
        // PRIMARY_KEY and one LUID.
        get { return mercen_chip_id; }
        set { mercen_chip_id = value; }
    }

    public int ASSIST_KEY { get; set; }

    //service sync使用，作为unique ID，一般是填PRIMARY_KEY
    public string LUID
    {
        // E.g. mercen_chip_id 3005 gives "3005"; the setter drops any assigned value.
        get { return mercen_chip_id.ToString(); }
        set { }
    }

    //根据 serverfiled 赋值 ，可以初始化 modle里 服务器没有 仅客户端使用的字段
    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }
}
