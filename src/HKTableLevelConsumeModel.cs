/*
 * Holds level_consume rows in Datas, which GetDatas returns. Each row pairs a level with a yanmoji
 * amount, and rows are keyed by level throughout: the server primary column name is "level", and
 * PRIMARY_KEY and LUID both read level.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class HKTableLevelConsumeModel : HKScriptableObject<Table_LevelConsumeModel>
{
    /// <summary>
    /// Lists the two column names in declaration order.
    /// </summary>
    public static string[] levelConsumeModeSyncFields = {"level", "yanmoji"};
    
    public List<Table_LevelConsumeModel> Datas = new List<Table_LevelConsumeModel>();
    
    /// <summary>
    /// Returns "level", not "id", matching the PRIMARY_KEY of the row class.
    /// </summary>
    public override string GetPrimaryNameByServer()
    {
        return "level";
    }
    
    protected override List<Table_LevelConsumeModel> GetDatas()
    {
        return Datas;
    }
}


//Table_LevelConsumeModel对应level_consume.xls表
[Serializable]
public  class Table_LevelConsumeModel :HKDataModelInterface
{
    /// <summary>
    /// A compile-time constant on the row type, the same for every row.
    /// </summary>
    public const string PATH = "DataBaseTables/level_consume";
    public int level;
    public int yanmoji;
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
        // E.g. level 30 gives "30"; the setter drops any assigned value.
        get { return level.ToString(); }
        set { }
    }

    //根据 serverfiled 赋值 ，可以初始化 modle里 服务器没有 仅客户端使用的字段
    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }
}
