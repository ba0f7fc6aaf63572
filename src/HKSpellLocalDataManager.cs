/*
 * Builds a table of HKSpellLocalData keyed by spellId from assets under a Resources folder merged
 * with configs from HKResLoad. A config replaces a resource asset that has the same id.
 * LoadAllSpellAllLocalData fills the table and then calls back, and GetSpellLocalDataById reads
 * it, returning null for unknown ids.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 技能本地数据管理器
/// </summary>
public class HKSpellLocalDataManager : HKSingletonMonoBehaviour<HKSpellLocalDataManager>
{
    private Dictionary<int, HKSpellLocalData> Datas = new Dictionary<int, HKSpellLocalData>();

	private bool IsInLocalList(List<HKSpellLocalData> locallist,HKSpellLocalData msd)
	{
		bool result = false;
		for (int i = 0;i < locallist.Count;i++)
		{
			if (locallist[i].spellId == msd.spellId)
			{
				result = true;
				break;
			}
		}
		return result;
	}
	
    /// <summary>
    /// 加载所有技能的所有本地数据
    /// </summary>
    /// <param name="_action"></param>
    public void LoadAllSpellAllLocalData(Action _action)
    {
        List<HKSpellLocalData> source = new List<HKSpellLocalData>(Resources.LoadAll<HKSpellLocalData>("HKAsset/HKLocalData/Spell"));

        List<ScriptableObject> source1 = HKResLoad.GetInstance().LoadAllConfigsByPath();
		List<HKSpellLocalData> innerlist = new List<HKSpellLocalData>();
		for (int i = 0;i < source1.Count;i++)
		{
			// The explicit cast throws if a returned config is not an HKSpellLocalData.
			HKSpellLocalData msd = (HKSpellLocalData)source1[i];
			if (!innerlist.Contains(msd))
			{
				innerlist.Add(msd);
				if (!IsInLocalList(source,msd))
				{
					source.Add(msd);
				}
			}
		}
		// Example: resources 10 and 20 plus configs 20' and 30 give [10, 20, 30] after the first
		// loop and [10, 20', 30] after this one.
		for (int i = 0;i < source.Count;i++)
		{
			for (int j = 0;j < innerlist.Count;j++)
			{
				if (source[i].spellId == innerlist[j].spellId)
				{
					source[i] = innerlist[j];
				}
			}
		}
		
        foreach (var a in source.ToArray())
        {
            if (null == a)
            {
                continue;
            }
            // The first entry for each id wins, and ids stored by an earlier call are kept, not
            // replaced.
            if (!Datas.ContainsKey(a.spellId))
            {
                Datas.Add(a.spellId, a);
            }
        }

        if (null != _action)
        {
            //回调一定要注意绑定顺序
            _action();
        }
    }

    public HKSpellLocalData GetSpellLocalDataById(int _spellId)
    {
        HKSpellLocalData data = null;
        if (Datas.TryGetValue(_spellId, out data))
        {
            return data;
        }
        return null;
    }

}
