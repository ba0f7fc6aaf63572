/*
 * Loads the vip table into Datas, keyed by vip_level, and answers per-level lookups for the hero
 * and other callers. GetNextShiLianCountByLevel searches the loaded levels for the next increase
 * in count_shilian. ClearData resets only the session state held by HKVIPDataController, not this
 * table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixion;
using UnityEngine;

public class HKVipDataManager : HKSingletonMonoBehaviour<HKVipDataManager>
{
    public Dictionary<int, VipModel> Datas = new Dictionary<int, VipModel>();
	public void LoadAllData(System.Action _onLoad = null)
	{
		if (string.IsNullOrEmpty("DataBaseTables/vip"))
		{
			HKDebug.Log("vip数据为空");
			return;
		}
		var tableModel = (HKTableVipModel)HKResLoad.GetInstance().LoadConfig("vip");
		// The loaded config is tried first, then the bundled asset.
		if (null == tableModel)
		{
			tableModel = Resources.Load<HKTableVipModel>("DataBaseTables/vip");
		}
		Datas.Clear();
		// Unlike the other table managers here, a missing or empty table still reaches the
		// callback, with Datas left empty.
		if (null != tableModel && tableModel.Datas.Count > 0)
		{
			for (int i = 0, length = tableModel.Datas.Count; i < length; i++)
			{
				VipModel _model = tableModel.Datas[i];
				if (null == _model)
					continue;
				// When levels repeat, only the first row is kept.
				if (!Datas.ContainsKey(_model.vip_level))
				{
					Datas.Add(_model.vip_level, _model);
				}
			}
		}
        if (null != _onLoad)
        {
            _onLoad();
        }
    }
    /// <summary>
    /// 获取Vip相关数据
    /// </summary>
    public VipModel GetVipModelByLevel(int _vipLevel)
    {
        if (this.Datas.ContainsKey(_vipLevel))
        {
            return this.Datas[_vipLevel];
        }
        return null;
    }

    public VipModel HeroModel
    {
        get { return this.GetVipModelByLevel((int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.VipLevel); }
    }
    /// <summary>
    /// vip刚刚大于并且比该级别大的shilian数  获取vip数据模型    返回Null代表最大等级没有
    /// </summary>
    public VipModel GetNextShiLianCountByLevel(int _vipLevel)
    {
        // The current level must exist in Datas, or the indexer throws.
        int _shilianCount = this.Datas[_vipLevel].count_shilian;
        // This returns the lowest level above _vipLevel whose count_shilian is strictly greater.
        // For example, with levels 0 to 3 having counts 1, 1, 2 and 2, level 0 yields level 2, and
        // level 2 yields null.
        foreach (var _vip in this.Datas.Where(l=>l.Key > _vipLevel&&l.Value.count_shilian > _shilianCount).OrderBy(l=>l.Key))
        {
            return _vip.Value;
        }
        return null;
    }
    public void ClearData()
    {
        HKSingletonMonoBehaviour<HKVIPDataController>.GetInstance().ClearData();
    }

}
