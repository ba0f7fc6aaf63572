/*
 * Holds guild_exp_gift rows in Datas, which GetDatas returns; each row has need_value, an
 * add_goods string and a name_box_i18n key. This holder overrides neither the primary nor the
 * assist column name, so it keeps whatever the base reports.
 */
using System;
using System.Collections.Generic;

public class HKTableGuildExpGiftModel : HKScriptableObject<Table_GuildExpGiftModel>
{
    public List<Table_GuildExpGiftModel> Datas = new List<Table_GuildExpGiftModel>();
    /// <summary>
    /// Lists the four column names in declaration order.
    /// </summary>
    public static string[] guildExpGiftModelSyncFields = { "id", "need_value", "add_goods", "name_box_i18n" };

    protected override List<Table_GuildExpGiftModel> GetDatas()
    {
        return Datas;
    }
}


//Table_GuildExpGiftModel对应guild_exp_gift.xls表
[Serializable]
public class Table_GuildExpGiftModel : HKDataModelInterface
{
	public int id;
	public int need_value;
	public string add_goods;
	public string name_box_i18n;
	//自定义 Field结束

    public int PRIMARY_KEY
    {
        // PRIMARY_KEY only reads id; its setter is empty, so assigning it leaves id unchanged and
        // the key can change only through id.
        get { return id; }
        set {  }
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
