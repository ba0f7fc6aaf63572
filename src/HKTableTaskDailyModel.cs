/*
 * Daily task table keyed by task_id. Besides its columns, each row holds runtime state:
 * m_positionList, filled by AnalysisPostionData from position, and rewardItemDict, which
 * AnalysisData can fill from a goods string such as add_goods. Nothing in this class calls either
 * parser, so a caller must run them after loading a row. AnalysisData clears its target first,
 * while AnalysisPostionData appends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class HKTableTaskDailyModel : HKScriptableObject<Table_TaskDailyModel>
{
	public List<Table_TaskDailyModel> Datas = new List<Table_TaskDailyModel>();
	public static string[] syncFields = new string[]{
		"task_id","task_type","welfare_day","be_task_id","group_id","order_id","icon","link_page","task_name_i18n","target_desc_i18n","task_desc_i18n","min_level_limit","max_level_limit","done_count","done_value","add_goods","add_gold","add_diamond","add_exp","add_sp","npc_id","position"
	};

	public override string GetPrimaryNameByServer(){ return "task_id";}
	public override string GetAssistNameByServer(){ return null;}
	protected override List<Table_TaskDailyModel> GetDatas() { return Datas; }
}

[Serializable]
public class Table_TaskDailyModel:HKDataModelInterface
{
	public int task_id;
	public int task_type;
	public int welfare_day;
	public int be_task_id;
	public int group_id;
	public int order_id;
	public string icon;
	public int link_page;
	public int npc_id;
	public string position;
	public string target_desc_i18n;
	public string task_name_i18n;
	public string task_desc_i18n;
	public int min_level_limit;
	public int max_level_limit;
	public int done_count;
	public int done_value;
	public string add_goods;
	public int add_gold;
	public int add_diamond;
	public int add_exp;
	public int add_sp;

	//额外赋值
	public bool m_showBlinkEffect = true;
	/// <summary>
	/// Starts empty; each AnalysisPostionData call appends to it.
	/// </summary>
	public List<Vector3> m_positionList = new List<Vector3>();
	/// <summary>
	/// Maps group id to (item id, count) pairs; it stays empty until AnalysisData is called with it
	/// as the target.
	/// </summary>
	public Dictionary<int, List<KeyValuePair<int, int>>> rewardItemDict = new Dictionary<int, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, int>>>();

	public int PRIMARY_KEY
	{
		get { return task_id; }
		set { task_id = value; }
	}

    public int ASSIST_KEY
	{
		get;
		set;
    }

	public string LUID
	{
		get { return task_id.ToString(); }
		set { }
	}

    /// <summary>
    /// Parses position written as "x|y|z#x|y|z". For example, "1|0|2.5#3|0|4" adds two points.
    /// Entries that do not have exactly three parts are skipped. Points are appended, so a second
    /// call duplicates them. Numbers are read with the invariant culture's decimal point.
    /// </summary>
    public void AnalysisPostionData()
    {
        if(!string.IsNullOrEmpty(position))
        {
			string[] allPosition = position.Split('#');
			foreach (string posData in allPosition)
			{
				string[] posArray = posData.Split('|');
				if (posArray.Length == 3)
				{
					Vector3 pos = new Vector3(float.Parse(posArray[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(posArray[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(posArray[2], System.Globalization.CultureInfo.InvariantCulture));
					m_positionList.Add(pos);
				}
			}
		}
    }

	/// <summary>
	/// Parses "itemId|count|groupId" entries joined by '#' into _dic, grouping pairs by the third
	/// number. Example: "101|2|1#102|5|1#103|1|2" gives {1: [(101,2),(102,5)], 2: [(103,1)]}.
	/// </summary>
	public void AnalysisData(Dictionary<int, List<KeyValuePair<int, int>>> _dic, string _goodsString)
    {
		// Clearing first makes each call replace the previous result rather than merge with it, so
		// a null or empty string leaves _dic empty.
		_dic.Clear();
        string goodsString = _goodsString;
        if (!string.IsNullOrEmpty(goodsString))
        {
            string[] allGoods = goodsString.Split('#');
            foreach (string goodsData in allGoods)
            {
                string[] goodsArray = goodsData.Split('|');
                // Every entry needs at least three '|' parts with numeric values, otherwise
                // indexing or int.Parse throws; parts beyond the third are ignored.
                int groupId = int.Parse(goodsArray[2]);
				List<KeyValuePair<int, int>> kpList;
				// A repeated group id appends to the existing list, so the same item can appear
				// twice within one group.
				if (_dic.TryGetValue(groupId, out kpList))
				{
					System.Collections.Generic.KeyValuePair<int, int> kp = new System.Collections.Generic.KeyValuePair<int, int>(int.Parse(goodsArray[0]),int.Parse(goodsArray[1]));
					kpList.Add(kp);
                }
                else
                {
                    kpList = new List<System.Collections.Generic.KeyValuePair<int, int>>();
                    System.Collections.Generic.KeyValuePair<int, int> kp = new System.Collections.Generic.KeyValuePair<int, int>(int.Parse(goodsArray[0]),int.Parse(goodsArray[1]));
                    kpList.Add(kp);
					_dic.Add(groupId, kpList);
                }
            }
        }
    }

    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }
}
