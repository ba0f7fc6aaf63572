/*
 * Holds instance_stars rows in Datas, which GetDatas returns. Each row is keyed by id and carries
 * three time values, time_1 to time_3, and reports null as the assist column name.
 */
using System;
using System.Collections.Generic;
public class HKTableInstance_stars : HKScriptableObject<TableInstance_Starts>
{
	public List<TableInstance_Starts> Datas = new List<TableInstance_Starts>();
    protected override List<TableInstance_Starts> GetDatas()
    {
        return Datas;
    } 
    public override string GetAssistNameByServer()
    {
        return null;
    }
}


//TableInstance_Starts对应instance_stars.xls表
[Serializable]
public  class TableInstance_Starts :HKDataModelInterface
{
	public int id;
	/// <summary>
	/// Three fixed fields, not a list, so each row always carries exactly three values.
	/// </summary>
	public int time_1;
	public int time_2;
	public int time_3;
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
        // E.g. id 1 gives "1"; the setter drops any assigned value.
        get { return id.ToString(); }
        set { }
    }

    //根据 serverfiled 赋值 ，可以初始化 modle里 服务器没有 仅客户端使用的字段
    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }
}
