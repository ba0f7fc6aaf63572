/*
 * Loads the welfare config table into a dictionary keyed by id. Along the way it parses each row's
 * strValue into value and its reward string into local_add_goods. HKResLoad is tried first, then a
 * Resources asset. The first row with a given id wins, and later duplicates are skipped unparsed.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKWelfareDataManager : HKSingletonMonoBehaviour<HKWelfareDataManager> 
{

	private Dictionary<int,welfareData> datas = new Dictionary<int, welfareData>();

	public void LoadData(System.Action _loadFinishEvent = null) {
		datas.Clear();
        WelfareDataTable wdTable = (WelfareDataTable)HKResLoad.GetInstance().LoadConfig("welfare");
        if (null == wdTable)
        {
            wdTable = Resources.Load<WelfareDataTable>("DataBaseTables/welfare");
        }
        if (wdTable.Datas.Count > 0)
        {
            foreach (welfareData dd in wdTable.Datas)
            {
                if (!datas.ContainsKey(dd.id))
                {
                    datas.Add(dd.id, dd);
                    // long.Parse throws on empty or non-numeric strValue, which ends the load
                    // before the callback runs.
                    dd.value = long.Parse(dd.strValue);

                    dd.SetLocalData();
                }
            }
        }
		if (_loadFinishEvent != null)
		{
			_loadFinishEvent();
		}
	}

	public welfareData GetWelfDataById(int _id)
	{
		if (datas.ContainsKey(_id))
		{
			return datas[_id];
		}
		return null;
	}
	/// <summary>
	/// Returns the live dictionary, so changes made by callers affect later lookups.
	/// </summary>
	public Dictionary<int, welfareData> getAllData()
	{
		return datas;
	}
}
