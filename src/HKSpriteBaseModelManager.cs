/*
 * Holds the monster table and the turned level table in dictionaries keyed by id, each loaded from
 * HKResLoad config with a fallback to Resources. Monster lookups hand out HKClone copies rather
 * than the cached rows, and in edit mode the monster table loads itself on the first query. The
 * turned half reads the hero's turned items to total their levels and to decide which
 * skill-upgrade and star-upgrade red points to show, lighting them in the turned window when it
 * exists.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

//pvp数据加载

/// <summary>
/// 精灵基础数据管理
/// </summary>
public class HKSpriteBaseModelManager : HKSingletonMonoBehaviour<HKSpriteBaseModelManager>
{

	/// <summary>
	/// 怪物数据字典
	/// </summary>
	public readonly Dictionary<int,HKMonsterData> monsterDatas = new Dictionary<int,HKMonsterData>();


	/// <summary>
	/// 加载怪物数据结束
	/// </summary>
	public delegate void LoadMonsterDataFinishHandle();

	public LoadMonsterDataFinishHandle loadMonsterDataEvent = null;

	/// <summary>
	/// 读取所有的怪物数据
	/// </summary>
	/// <param name="_loadMonsterDataFinish">加载怪物数据结束响应.</param>
	public void LoadAllMonsterData (Action _loadMonsterDataFinish)
	{
		if (string.IsNullOrEmpty ("DataBaseTables/monster_model"))
		{
			return;
		}

		// Loading happens once: a non-empty dictionary logs an error and returns without calling
		// the finish callback.
		if (monsterDatas != null && monsterDatas.Count > 0)
		{
			HKDebug.Error ("无法重复读取怪物数据");
			return;
		}

		//读取数据
		HKTableMonsterModel hkHero = (HKTableMonsterModel)HKResLoad.GetInstance ().LoadConfig ("monster_model");
		// Falls back to the asset under Resources when the config loader returns nothing.
		if (hkHero == null)
		{
			hkHero = Resources.Load<HKTableMonsterModel> ("DataBaseTables/monster_model");
		}
		if (hkHero.Datas.Count > 0)
		{

			foreach (HKMonsterData _monsterData in hkHero.Datas)
			{
				// Null rows are skipped; Dictionary.Add throws on a repeated id, whereas the
				// turned table below skips duplicates.
				if (_monsterData == null)
				{
					continue;
				}
				
				if(monsterDatas != null)
				{
					monsterDatas.Add(_monsterData.id, _monsterData);
				}
			}
		}

		HKDebug.Log ("Mosnter Load Finish = " + monsterDatas.Count);
		if (_loadMonsterDataFinish != null)
		{
			_loadMonsterDataFinish ();
		}
	}

	/// <summary>
	/// 根据id获取精灵的副本
	/// 拿到的item 内部的数据是另外开辟的 修改不会引起原始Item 数据的变化 只会在内存中创建对象不会缓存  以免外部修改  应该放开缓存
	/// </summary>
	public HKMonsterData GetSceneItemDataById (int _sceneItemId)
	{
		// Only edit-mode queries trigger loading; at runtime an unloaded table simply yields null.
		if (Application.isPlaying == false)
		{
			CheckDataWithEditorMode ();
		}

		HKMonsterData result;
		if (monsterDatas.TryGetValue (_sceneItemId, out result))
		{
			// Returns the HKClone result rather than the cached object itself.
			return result.HKClone ();
		}
		return null;
	}

	public HKPlotNpcData GetPlotNpcdata(int _plotNpcId)
	{
		return null;
	}

	/// <summary>
	/// 根据id获取怪物的副本
	/// 拿到的item 内部的数据是另外开辟的 修改不会引起原始Item 数据的变化 只会在内存中创建对象不会缓存  以免外部修改  应该放开缓存
	/// </summary>
	public HKMonsterData GetMonsterDataById (int _monsterId)
	{
		CheckDataWithEditorMode ();
		
		HKMonsterData result;
		if (monsterDatas.TryGetValue (_monsterId, out result))
		{
			return result.HKClone ();
		}
		return null;
	}



	/// <summary>
	/// 获取所有的怪物数据 转化为数据
	/// </summary>
	public HKMonsterData[] GetAllMonsterDataArray ()
	{
		CheckDataWithEditorMode ();
		List<HKMonsterData> result = new List<HKMonsterData> ();
		// Unlike the id lookups, this returns the cached objects themselves, not clones, and skips
		// null values.
		foreach (var kv in monsterDatas)
		{
			if (kv.Value == null)
			{
				continue;
			}
			result.Add (kv.Value);
		}
		return result.ToArray ();
	}

	/// <summary>
	/// 编辑器模式下 检查数据
	/// </summary>
	private void CheckDataWithEditorMode ()
	{
		//是否已经加载过数据
		if (Application.isPlaying == false)
		{
			//检查当前数据
			if (monsterDatas.Count <= 0)
			{
				// The load runs before this method returns, so the lookup that follows already
				// sees the data.
				LoadAllMonsterData (delegate
				{
					HKDebug.Log ("Editor 模式下加载精灵数据模型完成");
				});
			}
		}
	}




	#region TurnedData 变身系统基础数据

	/// <summary>
	/// 读取变身系统数据表
	/// </summary>
	public void LoadAllTurnedData (Action _action)
	{
		if (string.IsNullOrEmpty ("DataBaseTables/turned_level"))
		{
			return;
		}
		
		//读取数据
		HKTableTurnedLevelModel hkHero = (HKTableTurnedLevelModel)HKResLoad.GetInstance().LoadConfig("turned_level");
		if (hkHero == null)
		{
			hkHero = Resources.Load<HKTableTurnedLevelModel>("DataBaseTables/turned_level");
		}

		if (hkHero.Datas.Count > 0)
		{
			foreach (HKTurnedDataBase _turnedData in hkHero.Datas)
			{
				// Duplicate ids keep the first row, and later calls add only ids not yet cached.
				if(!turnedDatas.ContainsKey(_turnedData.id))
				{
					turnedDatas.Add(_turnedData.id, _turnedData);
				}
			}
		}
		if (_action != null)
		{
			_action();
		}
	}

	/// <summary>
	/// 缓存的所有变身数据
	/// </summary>
	public Dictionary<int, HKTurnedDataBase> turnedDatas = new Dictionary<int, HKTurnedDataBase> ();

	/// <summary>
	///获取变身星数总和
	/// </summary>
	/// <returns></returns>
	public int CountAllTurnedLeveks ()
	{
		// Sums turned_level over every open turned item of the hero; e.g. two open items at levels
		// 3 and 5 give 8. Each open item's id must be present in turnedDatas.
		Dictionary<HKSpriteDefine.HKPlayerState, HKTurnedDefine.HkTurnedItem> turnedItems =
			HKSpriteManager.GetInstance ().Hero.TurnedData.turnedItems;
		int totalTurnedLevel = 0;
		foreach (var temp in turnedItems.Values)
		{
			if (temp.IsOpen)
			{
				totalTurnedLevel += GetTurnedData(temp.id).turned_level;
			}
		}
		return totalTurnedLevel;
	}

	/// <summary>
	/// 通过id获取变身数据
	/// </summary>
	public HKTurnedDataBase GetTurnedData (int _id)
	{
		HKTurnedDataBase ret;
		if(turnedDatas.TryGetValue(_id, out ret))
		{
			return ret;
		}
		return null;
	}

	//检查所有变身红点
	public bool CheckAllRedPoint()
	{
		// Collects the table rows for the six states; a state missing from the hero's turned items
		// is logged and left out.
		List<HKTurnedDataBase> allCheckTurnedDatas = new List<HKTurnedDataBase>();
		//火
		addTurnedDataByType (HKSpriteDefine.HKPlayerState.Fire, allCheckTurnedDatas);
		//毒
		addTurnedDataByType (HKSpriteDefine.HKPlayerState.Poison, allCheckTurnedDatas);
		//雷
		addTurnedDataByType (HKSpriteDefine.HKPlayerState.Thunder, allCheckTurnedDatas);
		//光
		addTurnedDataByType (HKSpriteDefine.HKPlayerState.Light, allCheckTurnedDatas);
		//风
		addTurnedDataByType (HKSpriteDefine.HKPlayerState.Wind, allCheckTurnedDatas);
		//冰
		addTurnedDataByType (HKSpriteDefine.HKPlayerState.Ice, allCheckTurnedDatas);
		return HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().CheckStateRedPoint(allCheckTurnedDatas);
	}

	/// <summary>
	/// 根据类型  将变身数据添加到该数据列表中
	/// </summary>
	/// <param name="_state"></param>
	/// <param name="_list"></param>
	public void addTurnedDataByType(HKSpriteDefine.HKPlayerState _state, List<HKTurnedDataBase> _list)
	{
		Dictionary<HKSpriteDefine.HKPlayerState, HKTurnedDefine.HkTurnedItem> turnedItems =
			HKSpriteManager.GetInstance ().Hero.TurnedData.turnedItems;
		if (turnedItems.ContainsKey(_state))
		{
			_list.Add(HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance ().GetTurnedData (turnedItems[_state].id));
		}
		else
		{
			HKDebug.Error("没有找到类型:" + _state + "的变身数据");
		}
	}

	/// <summary>
	/// 检查变身界面中条件是否满足,是否可以升级变身
	/// </summary>
	public bool CheckStateRedPoint (List<HKTurnedDataBase> _checkDatas)
	{
		// The window is only fetched here, not opened. When it exists, all of its red points are
		// cleared first, so only the states found below end up lit.
		var _window = HKUIManager.GetInstance().GetWindow(HKUIDefine.WindowType.TrunedWindow, false);
		HKUITurnedWindow _turnWindow = null;
		if(_window != null)
		{
			_turnWindow = _window.GetComponent<HKUITurnedWindow>();
		}
		// Both stone counts are read once per call: fireStoneCount serves turned_type 3 and below,
		// thunderStoneCount serves higher types.
		int fireStoneCount = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(9415);
		int thunderStoneCount = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(9414);
		if (_turnWindow != null)
		{
			_turnWindow.RedButtons[0].IsShowTips = false;
			foreach (var temp in _turnWindow.StateButtons)
			{
				if (temp.RedPoint != null)
				{
					temp.RedPoint.enabled = false;
				}
			}
		}
		// With the star-upgrade module closed, this returns false after the red points have been
		// cleared.
		if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.BianShenStarUpgrade))
		{
			return false;
		}
		bool ret = false;
		foreach (var turnedData in _checkDatas)
		{
			// Skips states whose turned item is not open; the indexer needs every turned_type to
			// be present in turnedItems.
			if(!HKSpriteManager.GetInstance().Hero.TurnedData.turnedItems[(HKSpriteDefine.HKPlayerState)turnedData.turned_type].IsOpen)
			{
				continue;
			}

			//晋级技能红点
			bool isCanUpgradeSkill = false;//技能是否可提升
			Dictionary<int ,int> spellIds = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().GetSpellListByOcc((HKSpriteDefine.HKPlayerState)turnedData.turned_type);
			foreach(var i in spellIds.Keys)
			{
				// This module check sits inside the spell loop, so when it is closed every spell
				// is skipped and only the star upgrade can set red points.
				if(!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.BianShenSkillUpgrade))
				{
					continue;
				}
				HKSpellDataBase spellData = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().GetSpellDataById(i);
				if(spellData.IsNormalAttack)
				{
					continue;
				}
				// Only spells in the network spell data have a level to upgrade from; other spells
				// are skipped.
				if (HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellData.ContainsKey(i))
				{
					int _level = HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellData[i].level;
					HKSkillUpgradeBaseData skillData = HKSingletonMonoBehaviour<HKSkillUpgradeDataManager>.GetInstance().GetKHkSkillUpgradeInfoById(i,_level);
					HKSpellDataBase curSkillData = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().GetSpellDataById(skillData.id);
					if (skillData.level >= HKSingletonMonoBehaviour<HKSkillUpgradeDataManager>.GetInstance().GetSkillMaxLevel(skillData.id))
					{
						continue;
					}
					HKSkillUpgradeBaseData nextData = HKSingletonMonoBehaviour<HKSkillUpgradeDataManager>.GetInstance().GetKHkSkillUpgradeInfoById(skillData.id,skillData.level + 1);
					// The next level qualifies when its study_level is at most the turned level
					// and its study_mondy at most the hero's gold. E.g. turned level 4 and 900
					// gold pass a row needing study_level 3 and study_mondy 500; then the stone
					// count decides.
					if(nextData.study_level <= turnedData.turned_level && nextData.study_mondy <= (int)(HKSpriteManager.GetInstance().Hero.Data.gold))
					{
						// The first qualifying spell breaks out of the spell loop, since one is
						// enough to light this state.
						if(turnedData.turned_type > 3)
						{
							if(thunderStoneCount >= nextData.study_turned_item_num)
							{
								isCanUpgradeSkill = true;
								ret = true;
								break;
							}
						}else  //fire stone
						{
							if (fireStoneCount >= nextData.study_turned_item_num)
							{
								isCanUpgradeSkill = true;
								ret = true;
								break;
							}
						}
					}
				}
			}

			//显示技能提升红点
			if(isCanUpgradeSkill)
			{
				// Lights every state button whose occ equals this row's turned_type.
				if(null != _turnWindow)
				{
					foreach (var state in _turnWindow.StateButtons)
					{
						if (turnedData.turned_type == (int)state.occ && state.RedPoint != null)
						{
							state.RedPoint.enabled = true;
						}
					}
				}
			}

			//x星升级红点
			if(HKSpriteManager.GetInstance().Hero.Data.level < turnedData.limit_role_level)
			{
				continue;
			}
			// A star upgrade needs hero level of at least limit_role_level, a next_id other than
			// -1, and at least limit_soul_stone of item 9401.
			if(turnedData.next_id == -1) //已经是最高等级
			{
				continue;
			}
			int soulStoneCount = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance ().getCountByItemModelId (9401);
			if(soulStoneCount < turnedData.limit_soul_stone)
			{
				continue;
			}
			//满足条件，可以升级
			isCanUpgradeSkill = true;
			// ret is set, but the loop goes on so that every state's red points are updated.
			ret = true;
			//显示变身按钮右侧可升星小红点
			if(null != _turnWindow)
			{
				// The right-side tip shows only while the window is open and viewing this exact
				// turned row.
				if( _turnWindow.IsOpen && _turnWindow.ViewItem != null && _turnWindow.ViewItem.id == turnedData.id)
				{
					_turnWindow.RedButtons[0].IsShowTips = true;
				}
				//显示变身按钮左侧可升级小红点
				foreach (var state in _turnWindow.StateButtons)
				{
					if (turnedData.turned_type == (int)state.occ && state.RedPoint != null)
					{
						state.RedPoint.enabled = true;
					}
				}
			}
		}
		// True if any open state has an affordable skill upgrade or star upgrade.
		return ret;

	}
	#endregion
}
