/*
 * Holds instance_stars_box rows in Datas, which GetDatas returns, keyed by "id". Each row has a
 * chapter, need_stars, fixed exp, gold and diamond rewards, and an add_goods string. AnalysisData
 * must run before rewardItemList is read, because the list starts empty and nothing else fills it.
 */
using System;
using System.Collections.Generic;
public class HKTableInstanceStarsBox : HKScriptableObject<InstanceStarsBox>
{
	public List<InstanceStarsBox> Datas = new List<InstanceStarsBox>();
    protected override List<InstanceStarsBox> GetDatas()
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


//InstanceStarsBox对应instance_stars_box.xls表
[Serializable]
public  class InstanceStarsBox :HKDataModelInterface
{
	public int id;
	public int chapter_id;
	public int need_stars;
	public int add_exp;
	public int add_gold;
	public int add_diamond;
	public string add_goods;
	public string box_icon;
	public string box_name_i18n;
	//自定义 Field结束
	
	[NonSerialized]
	public List<KeyValuePair<int, int>> rewardItemList = new List<KeyValuePair<int, int>>();

	/// <summary>
	/// Uses ';' between entries and ',' inside one, unlike the '#' and '|' used by the liveness
	/// tables. For example, "2001,3;2002,1" gives [(2001, 3), (2002, 1)].
	/// </summary>
	public void AnalysisData()
	{
		// Returns before Clear, so an empty or null add_goods leaves rewardItemList holding
		// whatever it held before.
		if (string.IsNullOrEmpty(add_goods)) return;
		rewardItemList.Clear();
		var fields = add_goods.Split(';');
		for (int i = 0; i < fields.Length; i++)
		{
			string[] str = fields[i].Split(',');
			// Entries without exactly one ',' are skipped, but int.Parse throws on non-numeric
			// parts such as "x,1".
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
        // E.g. id 8 gives "8"; the setter drops any assigned value.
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
