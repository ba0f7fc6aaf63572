/*
 * Config row for one welfare item, loaded through WelfareDataTable and implementing
 * HKDataModelInterface. PRIMARY_KEY and LUID both derive from id. value is not serialized;
 * HKWelfareDataManager fills it from strValue and calls SetLocalData to parse add_goods.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class welfareData : HKDataModelInterface {

	public int id;
	public int type;                //类型  1：福利    2：返利   3：资源下载
	public int welfare_type;        //二级分类
	public string name;             //名称
	public string activity_desc;
	public string strValue;
	[NonSerialized]
	public long value;
	public string content_desc;
	public string content_desc_i18n;

	public int add_gold;               //实际使用的金币
	public int add_diamond;            //实际使用的点券
	public int add_sp;                   //奖励sp
	public string add_goods;           //奖励物品ID|数量
	public string time = "";          //时间
	public int time_type;        //显示时间类型
	public string show_time="";      //显示时间
	public int style;
	public string pic1 = "";              //进行中图片
	public string pic2 = "";              //已完成图片
	[NonSerialized]
	public Dictionary<int, List<KeyValuePair<int, int>>> local_add_goods = new Dictionary<int, List<KeyValuePair<int, int>>>();
	public void SetLocalData() {
			AnalysisAllLocalData();
	}

	void AnalysisAllLocalData() {
		HKDebug.Log("解析任务数据 taskid = " + id);
		AnalysisData(local_add_goods, add_goods);
	}
	/// <summary>
	/// Same format as in HKWelfareData: '#' separates entries and each entry's third '|' field is
	/// the key. For example, "7|1|3" gives local_add_goods[3] = [(7,1)]. Short or non-numeric
	/// entries throw.
	/// </summary>
	void AnalysisData(Dictionary<int, List<KeyValuePair<int, int>>> _dic, string _string)
	{
		_dic.Clear();
		string targetString = _string;

		if (!string.IsNullOrEmpty(targetString))
		{
			string[] entries = (targetString.Split('#'));
			foreach (var item in entries)
			{
				string[] temp = item.Split('|');
				int taskId = int.Parse(temp[2]);
				List<KeyValuePair<int, int>> result;
				if (_dic.TryGetValue(taskId, out result))
				{
					KeyValuePair<int, int> reward = new KeyValuePair<int, int>(int.Parse(temp[0]), int.Parse(temp[1]));
					result.Add(reward);
				}
				else {
					result = new List<KeyValuePair<int, int>>();
					KeyValuePair<int, int> reward = new KeyValuePair<int, int>(int.Parse(temp[0]), int.Parse(temp[1]));
					result.Add(reward);
					_dic.Add(taskId, result);
				}
			}
		}
	}

	public int PRIMARY_KEY
	{
		get
		{
			return id;
		}
		// Writing PRIMARY_KEY changes id, so LUID changes with it.
		set
		{
			id = value;
		}
	
	}
	public int ASSIST_KEY
	{
		get; set;
	}
	
	public string LUID
	{
		get
		{ 
			return id.ToString(); 
		}
		// Assignments to LUID are discarded; it is always derived from id.
		set { }
	}
	/// <summary>
	/// A field named "value" is stored as text in strValue, where the manager's long.Parse later
	/// reads it. The method returns false in every case.
	/// </summary>
	public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
	{
		if (_filedName == "value")
		{
			strValue = _fieldValue.ToString();	
		}
		return false;
	}
}
