/*
 * Holds liveness_box rows in Datas, which GetDatas returns, keyed by "id". Each row has an
 * activity value, fixed exp, gold and diamond, and a box_reward string. AnalysisData must run
 * before rewardItemList is read, because the list starts empty and only that method fills it.
 */
using System;
using System.Collections.Generic;
public class HKTableLiveNessBoxModel : HKScriptableObject<LiveNessBoxModel>
{
	public List<LiveNessBoxModel> Datas = new List<LiveNessBoxModel>();
    protected override List<LiveNessBoxModel> GetDatas()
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


//LiveNessBoxModel对应liveness_box.xls表
[Serializable]
public  class LiveNessBoxModel :HKDataModelInterface
{
	public int id;
	public int activity;
	public string box_name_i18n;
	public string box_icon;
	public string box_reward;
	public int box_exp;
	public int box_gold;
	public int box_diamond;
	//自定义 Field结束
	
	[NonSerialized]
	public List<KeyValuePair<int, int>> rewardItemList = new List<KeyValuePair<int, int>>();

	/// <summary>
	/// Uses '#' between entries and '|' inside one. For example, "3001|2#3002|10" gives [(3001, 2),
	/// (3002, 10)].
	/// </summary>
	public void AnalysisData()
	{
		// Returns before Clear, so an empty or null box_reward leaves rewardItemList holding
		// whatever it held before.
		if (string.IsNullOrEmpty(box_reward)) return;
		rewardItemList.Clear();
		var fields = box_reward.Split('#');
		for (int i = 0; i < fields.Length; i++)
		{
			// Entries without exactly one '|' are skipped, while int.Parse throws on non-numeric
			// parts such as "a|1".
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
        // E.g. id 2 gives "2"; the setter drops any assigned value.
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
        return false;
    }
}
