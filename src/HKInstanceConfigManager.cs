/*
 * Loads the instance config table into a dictionary keyed by id and returns rows by id, logging
 * misses and returning null. LoadAllData keeps the first row for a repeated id and never clears,
 * so ReLoadAllData clears first to let new rows replace old ones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKInstanceConfigManager : HKSingletonMonoBehaviour<HKInstanceConfigManager>
{
	public delegate void LoadFinishHandle();

	private readonly Dictionary<int, HKInstanceConfig> m_instanceConfigDataDic = new Dictionary<int, HKInstanceConfig>();

	public void ReLoadAllData()
	{
		this.m_instanceConfigDataDic.Clear();
		this.LoadAllData(null);
	}

	public void LoadAllData(Action _loadFinish)
	{
		if (string.IsNullOrEmpty("DataBaseTables/instance_config"))
		{
			return;
		}
		HKTableInstanceConfigModel hktableInstanceConfigModel = (HKTableInstanceConfigModel)HKResLoad.GetInstance().LoadConfig("instance_config");
		if (hktableInstanceConfigModel == null)
		{
			hktableInstanceConfigModel = Resources.Load<HKTableInstanceConfigModel>("DataBaseTables/instance_config");
		}
		// An empty table adds nothing, but the callback is still called.
		if (hktableInstanceConfigModel.Datas.Count > 0)
		{
			foreach (HKInstanceConfig hkinstanceConfig in hktableInstanceConfigModel.Datas)
			{
				if (!this.m_instanceConfigDataDic.ContainsKey(hkinstanceConfig.id))
				{
					this.m_instanceConfigDataDic.Add(hkinstanceConfig.id, hkinstanceConfig);
				}
			}
		}
		if (_loadFinish != null)
		{
			_loadFinish();
		}
	}

	public HKInstanceConfig GetDataById(int _id)
	{
		HKInstanceConfig result;
		if (this.m_instanceConfigDataDic.TryGetValue(_id, out result))
		{
			return result;
		}
		HKDebug.Log("not find data id = " + _id, "g", "HKDEBUG");
		return null;
	}
}
