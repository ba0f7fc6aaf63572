/*
 * Holds liveness rows in Datas, which GetDatas returns, keyed by "id". Each row has ordering,
 * unlock level, done count, added activity, display texts, icon, npc and open ids, and a
 * reward_show string. AnalysisData must run before rewardItemList is read, because the list starts
 * empty and only that method fills it.
 */
using System;
using System.Collections.Generic;
public class HKTableLiveNessModel : HKScriptableObject<LiveNessModel>
{
	public List<LiveNessModel> Datas = new List<LiveNessModel>();
    protected override List<LiveNessModel> GetDatas()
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


//LiveNessModel对应liveness.xls表
[Serializable]
public  class LiveNessModel :HKDataModelInterface
{
	public int id;
	public int order_id;
	public string name_i18n;
	public int unlock_level;
	public int open_interface;
	public string time_des_i18n;
	public int done_count;
	public int add_activity;
	public string reward_show;
	public string icon;
	public string play_des_i18n;
	public int model_open_id;
	public int npc_id;
	//自定义 Field结束
	
	[NonSerialized]
	public List<KeyValuePair<int, int>> rewardItemList = new List<KeyValuePair<int, int>>();

	/// <summary>
	/// Uses '#' between entries and '|' inside one, the same format as liveness_box. For example,
	/// "4001|1#4002|5" gives [(4001, 1), (4002, 5)].
	/// </summary>
	public void AnalysisData()
	{
		// Returns before Clear, so an empty or null reward_show leaves rewardItemList holding
		// whatever it held before.
		if (string.IsNullOrEmpty(reward_show)) return;
		rewardItemList.Clear();
		var fields = reward_show.Split('#');
		for (int i = 0; i < fields.Length; i++)
		{
			// Entries without exactly one '|' are skipped, while int.Parse throws on non-numeric
			// parts and ends the call.
			string[] str = fields[i].Split('|');
			if (str.Length != 2) continue;
			var itemid = int.Parse(str[0]);
			var count = int.Parse(str[1]);
			KeyValuePair<int, int> itemPair = new KeyValuePair<int, int>(itemid, count);
			rewardItemList.Add(itemPair);
		}
	}
	public int ASSIST_KEY { get; set; }
    //service sync使用，作为unique ID，一般是填PRIMARY_KEY
    public string LUID
    {
        // E.g. id 15 gives "15"; the setter drops any assigned value.
        get { return id.ToString(); }
        set { }
    }
    public int PRIMARY_KEY
    {
        get { return id; }
        set { id = value; }
    }
    //根据 serverfiled 赋值 ，可以初始化 modle里 服务器没有 仅客户端使用的字段
    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        // Returns false for every field name and value and changes nothing on the row.
        return false;
    }
}
