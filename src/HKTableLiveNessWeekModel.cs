/*
 * Holds liveness_week rows in Datas, which GetDatas returns, and reports "id" as the primary and
 * null as the assist column name. Each row has an open_time string and seven i18n text keys, one
 * for each weekday from mon_i18n to sun_i18n.
 */
using System;
using System.Collections.Generic;
public class HKTableLiveNessWeekModel : HKScriptableObject<LiveNessWeekModel>
{
	public List<LiveNessWeekModel> Datas = new List<LiveNessWeekModel>();
    protected override List<LiveNessWeekModel> GetDatas()
    {
        return Datas;
    }
    public override string GetPrimaryNameByServer()
    {
        return "id";
    }
        
    public override string GetAssistNameByServer()
    {
        return null;
    }
}


//LiveNessWeekModel对应liveness_week.xls表
[Serializable]
public  class LiveNessWeekModel :HKDataModelInterface
{
	public int id;
	/// <summary>
	/// Kept as a raw string; nothing in this class parses it.
	/// </summary>
	public string open_time;
	public string mon_i18n;
	public string tue_i18n;
	public string wed_i18n;
	public string thu_i18n;
	public string fri_i18n;
	public string sat_i18n;
	public string sun_i18n;
	//自定义 Field结束

	public int ASSIST_KEY { get; set; }
    //service sync使用，作为unique ID，一般是填PRIMARY_KEY
    public string LUID
    {
        // E.g. id 1 gives "1"; the setter drops any assigned value.
        get { return id.ToString(); }
        set { }
    }
    public int PRIMARY_KEY
    {
        get { return id; }
        // Assigning PRIMARY_KEY rewrites id, and LUID then follows it.
        set { id = value; }
    }
    //根据 serverfiled 赋值 ，可以初始化 modle里 服务器没有 仅客户端使用的字段
    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }
}
