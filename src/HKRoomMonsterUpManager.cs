/*
 * A singleton that loads the room_monster_up table into a dictionary keyed by monster_id and
 * answers lookups from it. LoadAllData asks HKResLoad for the config first and falls back to the
 * Resources asset. It then copies the rows, keeping the first row for each monster_id, and finally
 * calls the callback, so lookups only find data after loading.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 用于管理房间内怪物升级
/// </summary>
public class HKRoomMonsterUpManager : HKSingletonMonoBehaviour<HKRoomMonsterUpManager>
{
    //存储数据
    public Dictionary<int, HKRoomMonsterUpModel> Data = new Dictionary<int, HKRoomMonsterUpModel>();

    /// <summary>
    /// 加载所有数据
    /// </summary>
    /// <param name="_onLoad">Load method.</param>
    public void LoadAllData(Action _onLoad)
    {
        HKTableRoomMonsterUpModel _tableItems = (HKTableRoomMonsterUpModel)HKResLoad.GetInstance().LoadConfig("room_monster_up");
		// If the loader returns null, the copy bundled under Resources is used instead.
		if (null == _tableItems) {
			_tableItems = Resources.Load<HKTableRoomMonsterUpModel>("DataBaseTables/room_monster_up");
		}
		if( _tableItems.Datas.Count > 0 )
		{
			foreach (HKRoomMonsterUpModel monsterModel in _tableItems.Datas)
			{
				// Duplicates are skipped rather than overwritten: the first row for a monster_id
				// wins, and calling LoadAllData again keeps the existing entries.
				if (!this.Data.ContainsKey(monsterModel.monster_id))
				{
                    Data.Add(monsterModel.monster_id, monsterModel);
				}
			}  
        }
        // The callback runs synchronously, after all rows are in Data.
        if (_onLoad != null)
        {
			_onLoad();
        }
    }


    /// <summary>
    /// 根据ID获取房间内怪物升级数据
    /// </summary>
    /// <returns>The room monster data by monster identifier.</returns>
    /// <param name="_monsterId">Monster identifier.</param>
    public HKRoomMonsterUpModel GetRoomMonsterDataByMonsterId(int _monsterId)
    {
        HKRoomMonsterUpModel _model =null;

        // Returns null for an unknown id, or for any id before LoadAllData has run.
        if (Data.TryGetValue(_monsterId,out _model))
        {
            return _model;
        }
        return null;
    }
}
