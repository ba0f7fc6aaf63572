/*
 * Groups passive-skill rows from the skill_passive table by occupation id and then by passive id,
 * with each list kept in ascending level order. Lookups use the current hero's occupation and
 * treat a requested level n as list position n-1. The load method fills the maps and then calls
 * back synchronously.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 被动技能参数数据管理器
/// </summary>
public class HKSpellPassiveDataManager : HKSingletonMonoBehaviour<HKSpellPassiveDataManager>
{

    /// <summary>
    /// 存放所有被动技能参数数据数组，以角色id区分
    /// </summary>
    private readonly Dictionary<int, Dictionary<int, List<HKSkill_passiveModel>>> spellPassiveDatas = new Dictionary<int, Dictionary<int, List<HKSkill_passiveModel>>>();

    /// <summary>
    /// 加载所有角色对应的包含被动技能的技能参数数据到字典数组
    /// </summary>
    /// <param name="_loadFinishEvent"></param>
    public void LoadAllSpellData(Action _loadFinishEvent)
    {

        if (string.IsNullOrEmpty("DataBaseTables/skill_passive"))
        {
            return;
        }

		// The table is loaded by name through HKResLoad first, and the copy under Resources is
		// used only when that returns null.
		HKTableSkillPassiveModel tableModel = (HKTableSkillPassiveModel)HKResLoad.GetInstance().LoadConfig("skill_passive");
		if (tableModel == null)
		{
			tableModel = UnityEngine.Resources.Load<HKTableSkillPassiveModel>("DataBaseTables/skill_passive");
		}
		
        // An empty table skips grouping, but the finish callback still runs.
        if (tableModel.Datas.Count > 0)
        {
            foreach (var a in tableModel.Datas)
            {
				Dictionary<int, List<HKSkill_passiveModel>> occpationSkill;
				List<HKSkill_passiveModel> sklist;
				// There are three cases: an unseen occupation gets a new inner map and list, a
				// known occupation with an unseen passive id gets a new list, and any other row
				// joins the existing list.
				if (!spellPassiveDatas.TryGetValue(a.occupation_id,out occpationSkill))
				{
					sklist = new List<HKSkill_passiveModel>();
					sklist.Add(a);
					occpationSkill = new Dictionary<int, List<HKSkill_passiveModel>>();
					occpationSkill.Add(a.id,sklist);
					spellPassiveDatas.Add(a.occupation_id,occpationSkill);
				}
				else if (!occpationSkill.TryGetValue(a.id,out sklist))
				{
					sklist = new List<HKSkill_passiveModel>();
					sklist.Add(a);
					occpationSkill.Add(a.id,sklist);
				}
				else 
				{
					sklist.Add(a);
				}
				// Sorting after every insert keeps each list ascending by level, so rows loaded
				// with levels 3, 1 and 2 end up as 1, 2, 3.
				sklist.Sort((HKSkill_passiveModel _model,HKSkill_passiveModel _passiveModel)=> 
				{
					return _model.level.CompareTo(_passiveModel.level);
				}); 
				
            }
        }

        if (null != _loadFinishEvent)
        {
            //回调一定要注意绑定顺序
            _loadFinishEvent();
        }


    }

    /// <summary>
    /// 根据被动技能id获取指定等级被动技能档次的参数
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public HKSkill_passiveModel GetSpellPassiveModel(int _id, int _level = 1) {
		Dictionary<int,List<HKSkill_passiveModel>> occpSkill;
		List<HKSkill_passiveModel> sklist ;
		// Lookups always use the current hero's occupation, so the hero must exist before this is
		// called.
		int occId = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation;
		if (!this.spellPassiveDatas.TryGetValue(occId, out occpSkill))
		{
			return null;
		}
		
		if (!occpSkill.TryGetValue(_id,out sklist))
		{
			HKDebug.LogBlue("传入被动技能参数id错误 id = "+_id,"HKDEBUG");
			return null;
		}
		
		// The level is a 1-based position, not the level field: with rows at levels 1, 3 and 5, a
		// _level of 2 returns the level-3 row, and a _level of 4 exceeds the count of 3 and
		// returns null.
		if (sklist.Count < _level)
		{
			HKDebug.LogBlue("传入被动技能等级 level = "+_level,"HKDEBUG");
			return null;
		}
		
		// A level of 0 or below passes the count check but fails here, so it also returns null.
		if ((_level - 1) >= 0)
		{
			return sklist[_level - 1];
		}
		
        return null;
    }

    /// <summary>
    /// Returns the row count for the passive id, which equals the highest level only when levels
    /// run 1, 2, 3 without gaps; an unknown occupation or id gives 0.
    /// </summary>
    public int GetSpellPassiveMaxLevel(int _id)
    {
		Dictionary<int,List<HKSkill_passiveModel>> occpSkill ;
		List<HKSkill_passiveModel> sklist;
       	int occupationId = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation;
		if (!this.spellPassiveDatas.ContainsKey(occupationId)) 
		{
			UnityEngine.Debug.LogError("找不到此职业的玩家被动数据 occupationId = "+occupationId);
			return 0;
		}
		occpSkill = this.spellPassiveDatas[occupationId];
		if (!occpSkill.TryGetValue(_id,out sklist))
		{
			HKDebug.LogBlue("传入被动技能参数id错误 id = "+_id,"HKDEBUG");
			return 0;
		}
		
		return sklist.Count;
    }
	
	/// <summary>
	/// 获得技能列表根据职业
	/// </summary>
	/// <returns></returns>
	public List<HKSkill_passiveModel> GetPassiveModeList()
	{
		List<HKSkill_passiveModel> skList = new List<HKSkill_passiveModel>();
		int occId = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation;
		Dictionary<int, List<HKSkill_passiveModel>> skMp;
		if (!spellPassiveDatas.TryGetValue(occId, out skMp))
		{
			return skList;
		}
		foreach (var mp in skMp)
		{
			// Each list is created with one row and only grows, so index 0 always exists and holds
			// the lowest-level row of each passive id.
			skList.Add(mp.Value[0]);
		}
		return skList;
	}
}
