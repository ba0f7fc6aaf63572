/*
 * Sets up the pools and effect preloads for one stage. InitAllPool asks the stage for its monster
 * IDs, builds a prefab pool and an animator controller entry for each monster, and pools the
 * shared hero prefabs. It then gathers the effect paths from monster births, monster skills, hero
 * skills and the common effects, each with a preload count, and passes them to the effect manager.
 * Objects are taken from and returned to the pools through HKPoolsManager. Pools are keyed by the
 * loaded prefab, so asking for the same prefab again reuses its existing pool.
 */
using UnityEngine;
using System.Collections.Generic;
using RadicalFramework;
using HKAppEvent = HKApplicationEvent;

/// <summary>
/// Pairs an avatar ID with the animator controller loaded for it. InitSpritePool fills the list and
/// GetControllerByName searches it.
/// </summary>
public class AniControlpool
{
    public string controllername;
    public Object controller;
}

public class HKInstancePool : HKSingletonMonoBehaviour<HKInstancePool>
{
    /// <summary>
    /// 副本id
    /// </summary>
    public int instanceId = -1;

    /// <summary>
    /// 预加载怪物个数 一个
    /// </summary>
    public int spritePreloadNumber = 3;

    /// <summary>
    /// 通用资源，地方怪物死亡特效
    /// </summary>
    public Dictionary<string, int> commondEffects = new DefaultDictionary<string, int>();
    /// <summary>
    /// Keys are resource paths whose first and last segments are used to load the common hero
    /// prefabs. The int values are not read by InitSpritePool.
    /// </summary>
    public Dictionary<string, int> commondSprite = new DefaultDictionary<string, int>();
    /// <summary>
    /// Rebuilt by each InitSpritePool call. It holds only the monsters whose controller loaded.
    /// </summary>
    public List<AniControlpool> commondAniController = new List<AniControlpool>();
    public HKInstancePool()
    {
    }

    /// <summary>
    /// 初始化对象池资源 地方，通用，英雄
    /// </summary>
    public void InitAllPool(int _instanceId)
    {
        // Stored before the null check, so instanceId is updated even when no monster list exists
        // and nothing else is initialised.
        instanceId = _instanceId;
        Dictionary<HKSpriteDefine.HKSpriteType, List<int>> monsterIds = HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().GetMonsterList(instanceId);
        if (monsterIds == null)
        {
            return;
        }

        // Cleared before Add because these fields are typed as Dictionary, whose Add throws
        // ArgumentException on a duplicate key when InitAllPool runs again.
        commondSprite.Clear();
        commondSprite.Add("DalroDexTestPre/XiHunPre", 5);
        commondSprite.Add("HKSprite/HKHero/CH_Evil_Fire_Suit01", 1);
        commondSprite.Add("HKSprite/HKHero/CH_Holy_Light_Siut03", 1);
        //
        List<int> allMonsterIds = monsterIds[HKSpriteDefine.HKSpriteType.Monster];
        // The Dictionary indexer throws KeyNotFoundException if the map has no Monster or Npc
        // entry.
        List<int> allNpcIds = monsterIds[HKSpriteDefine.HKSpriteType.Npc];
        // Sprite pools are built before the effects are collected. Only the monster IDs are used
        // here, not the NPC IDs.
        InitSpritePool(allMonsterIds);
        //初始化通用特效资源池 玩家死亡 玩家受击
        commondEffects.Clear();
        // Each common effect path maps to its preload count, for example 5 for the first four and
        // 3 for the run dust.
        commondEffects.Add("FX/CH/COM/FX_CH_Com_Hit_Blood_A", 5);
        commondEffects.Add("FX/CH/COM/FX_CH_Com_Hit_point_A", 5);
        commondEffects.Add("FX/CH/COM/FX_CH_Com_Dead_Blood_B", 5);
        commondEffects.Add("FX/CH/COM/FX_CH_Com_Dead_Ghost", 5);
        commondEffects.Add("FX/CH/COM/FX_CH_Com_RunDust", 3);
        // Runs after commondEffects is filled, because InitEffectPool merges those entries in
        // last.
        Dictionary<string, int> spellEffectPathByList = InitEffectPool(allMonsterIds);
        if (spellEffectPathByList != null)
        {
            HKDebug.Log("一共需要初始化特效 = " + spellEffectPathByList.Count, "g", "HKDEBUG");
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().PreloadEffect(spellEffectPathByList);
        }
        //
    }

    /// <summary>
    /// 通过name获取动画控制器
    /// </summary>
    public Object GetControllerByName(string _name)
    {
        Object obj = null;
        // Linear search that returns the first entry whose name matches exactly, or null if none
        // does.
        for (int i = 0; i < commondAniController.Count; i++)
        {
            if (commondAniController[i].controllername == _name)
            {
                obj = commondAniController[i].controller;
                break;
            }
        }
        return obj;
    }

    /// <summary>
    /// 初始化特效资源池
    /// </summary>
    /// <param name="_monsterIds">Monster identifiers.</param>
    private Dictionary<string, int> InitEffectPool(List<int> _monsterIds)
    {
        // Maps each effect path to its preload count. The first insert of a path wins, because
        // every later step skips keys that already exist.
        Dictionary<string, int> allSpell = new Dictionary<string, int>();
        foreach (int monsterId in _monsterIds)
        {
            HKSpriteData spriteData = HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().GetMonsterDataById(monsterId);
            // Monsters with no data or an empty avatar ID add no effects.
            if (spriteData == null ||
                string.IsNullOrEmpty(spriteData.avatarid)) continue;
            HKSpriteLocalItem localData = HKSingletonMonoBehaviour<HKSpriteLocalDataManager>.GetInstance().GetSpriteLocalDataByAvatar(spriteData.avatarid);
            if (localData == null) continue;

            //添加出生时特效
            if (localData.birthEffects != null &&
                localData.birthEffects.Count > 0)
            {
                // Birth effects use the default count of 3.
                AddEffectInfosBySpellData(localData.birthEffects, ref allSpell);
            }
            //获取怪物技能特效
            List<HKEffectDataBase> spriteEffectPathList = GetSpellEffectInfos(spriteData);
            if (spriteEffectPathList != null && spriteEffectPathList.Count > 0)
            {
                // Monster skill start effects use 2. For example, a path first added as a birth
                // effect with 3 keeps 3 even if a skill also lists it.
                AddEffectInfosBySpellData(spriteEffectPathList, ref allSpell, 2);
            }
        }
        //英雄技能特效 该步骤放在怪物特效后，预加载时优先级高
        List<HKEffectDataBase> heroSpellEffectPathList = GetHeroSpellEffectInfos();
        if (heroSpellEffectPathList != null && heroSpellEffectPathList.Count > 0)
        {
            // Hero effects use a count of 1 and apply only to paths that no monster added.
            AddEffectInfosBySpellData(heroSpellEffectPathList, ref allSpell, 1);
        }
        //
        foreach (var kvp in commondEffects)
        {
            // A common path already present among the monster or hero effects keeps its first count.
            if (!allSpell.ContainsKey(kvp.Key))
                allSpell.Add(kvp.Key, kvp.Value);
        }
        // Never null. It can be empty if there are no monsters, no hero and no common effects.
        return allSpell;
    }

    /// <summary>
    /// 通过怪物数据获取技能数据
    /// </summary>
    private List<HKEffectDataBase> GetSpellEffectInfos(HKSpriteData _spriteData)
    {
        if (_spriteData == null)
            return null;
        //
        List<HKEffectDataBase> spellEffectList = new List<HKEffectDataBase>();
        // skill must be non-null. An ID string such as "101#102" splits into 101 and 102, and
        // parts that are not numbers, such as an empty part from "101#", are skipped by TryParse.
        string[] spells = _spriteData.skill.Split('#');
        if (spells.Length > 0)
        {
            for (int i = 0; i < spells.Length; i++)
            {
                string spellId = spells[i];
                int parameterId = -1;
                if (int.TryParse(spellId, out parameterId))
                {
                    // Spell IDs with no local data are skipped. Otherwise only the spell's
                    // start-effect list is added.
                    HKSpellLocalData localData = HKSingletonMonoBehaviour<HKSpellLocalDataManager>.GetInstance().GetSpellLocalDataById(parameterId);
                    if (null == localData)
                        continue;
                    // 只需要释放开始施法时的动画
                    spellEffectList.AddRange(localData.spellStartEffectDataBases);//特效路径合集
                }
            }
        }
        return spellEffectList;
    }

    private List<HKEffectDataBase> GetHeroSpellEffectInfos()
    {
        // Returns null when there is no hero, and InitEffectPool then skips the hero step.
        if (null == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero)
        {
            return null;
        }
        List<HKEffectDataBase> spellEffectList = new List<HKEffectDataBase>();
        // Goes through the hero's installed spells as key/value pairs. Empty slots and spells
        // without local data are skipped.
        foreach (var spell in HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.InstalledWithIdSpells)
        {
            if (spell.Value == null)
            {
                continue;
            }
            HKSpellLocalData localData = spell.Value.LocalData;
            if (null == localData)
                continue;
            spellEffectList.AddRange(localData.spellStartEffectDataBases);
        }
        return spellEffectList;
    }

    /// <summary>
    /// 将特效列表添加到对象字典
    /// </summary>
    private void AddEffectInfosBySpellData(List<HKEffectDataBase> _effectDataBases, ref Dictionary<string, int> _allSpell, int _preloadNumber = 3)
    {
        // Does nothing for a null or empty list or a null target. Entries that are null or have an
        // empty path are also skipped.
        if (_effectDataBases == null || _allSpell == null || _effectDataBases.Count <= 0)
            return;
        //加入集合
        foreach (HKEffectDataBase a in _effectDataBases)
        {
            if (a == null) continue;
            string path = a.path;
            if (string.IsNullOrEmpty(path))
                continue;
            if (_allSpell.ContainsKey(path))
                continue;
            // Adds only new paths, so the count given by the first caller for a path is the one
            // kept.
            _allSpell.Add(path, _preloadNumber);
        }
    }

    /// <summary>
    /// 初始化角色池
    /// </summary>
    private void InitSpritePool(List<int> _spriteIds)
    {
        // Rebuilt from scratch each time, so controllers from a previous stage are dropped.
        commondAniController.Clear();
        foreach (int monsterId in _spriteIds)
        {
            HKSpriteData spriteData = HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().GetMonsterDataById(monsterId);
            if (spriteData == null) continue;

            //预加载怪物
            Object objTemp = HKResLoad.GetInstance().Load(spriteData.avatarid, false, AssetBundleType.Prefab, "HKSprite/HKMonster");
            // Monster prefabs load by avatar ID from the fixed HKSprite/HKMonster path. A failed
            // load gives null and skips both the Animator assignment and the pool.
            GameObject preLoadGameObj = objTemp as GameObject;
            AniControlpool controlpool = new AniControlpool();
            controlpool.controllername = spriteData.avatarid;
            controlpool.controller = HKResLoad.GetInstance().Load(spriteData.avatarid, false, AssetBundleType.Controller, "HKAnimatorController");
            // The controller is set on the loaded prefab asset itself, so instances cloned from it
            // later carry the controller.
            if (controlpool.controller != null)
            {
                if (null != preLoadGameObj)
                    preLoadGameObj.GetComponent<Animator>().runtimeAnimatorController = (RuntimeAnimatorController)controlpool.controller;
                commondAniController.Add(controlpool);
            }

            if (null != preLoadGameObj)
            {
                // Each monster pool preloads spritePreloadNumber objects, capped at 5, under the
                // shared commonPoolTransform. A monster ID that repeats gets back the same pool.
                var _pool = HKSingletonMonoBehaviour<HKPoolsManager>.GetInstance().CreatePool(preLoadGameObj, HKApplicationEvent.commonPoolTransform, spritePreloadNumber, 5);
            }
            //
            foreach (var kvp in commondSprite)
            {
                // This loop sits inside the monster loop, so the hero prefabs are loaded once for
                // each monster. With an empty monster list they are never pooled.
                if (string.IsNullOrEmpty(kvp.Key))
                {
                    continue;
                }

                // "HKSprite/HKHero/CH_Evil_Fire_Suit01" gives the path "HKSprite" and the name
                // "CH_Evil_Fire_Suit01", and the middle segment is dropped. A key without '/'
                // keeps a null path and uses the whole key as the name.
                string[] _arrSplit = kvp.Key.Split('/');
                var _resPath = (string)null;
                var _resName = kvp.Key;
                if (_arrSplit.Length >= 2)
                {
                    _resPath = _arrSplit[0];
                    _resName = _arrSplit[_arrSplit.Length - 1];
                }

                //预加载通用英雄换装
                if (_resName != null)
                {
                    Object objTemp2 = HKResLoad.GetInstance().Load(_resName, false, AssetBundleType.Prefab, _resPath);
                    GameObject preLoadHeroGameObj = objTemp2 as GameObject;
                    if (null != preLoadHeroGameObj)
                    {
                        // After the first monster this returns the existing pool when the loaded
                        // prefab has the same instance ID, so later passes add no new objects.
                        var _heroPool = HKSingletonMonoBehaviour<HKPoolsManager>.GetInstance().CreatePool(preLoadHeroGameObj, HKApplicationEvent.commonPoolTransform, spritePreloadNumber, 5);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 从对象池取精灵对象
    /// </summary>
    public GameObject GetFreeSprite(string _avatarId)
    {
        // Loads the monster prefab the same way InitSpritePool does, so it hits the preloaded
        // pool. If no pool exists, Take creates one with no parent, 3 preloaded and a cap of 5.
        Object objTemp = HKResLoad.GetInstance().Load(_avatarId, false, AssetBundleType.Prefab, "HKSprite/HKMonster");
        GameObject preLoadGameObj = objTemp as GameObject;
        if (null != preLoadGameObj)
        {
            return HKSingletonMonoBehaviour<HKPoolsManager>.GetInstance().Take(preLoadGameObj, null, 3, 5);
        }
        return null;
    }

	/// <summary>
	/// 获取通用特效对象
	/// </summary>
	/// <returns>The free common.</returns>
	/// <param name="_avatarId">Avatar identifier.</param>
    public GameObject GetFreeCommon(string _avatarId)
    {
        // A null path is passed to the loader, so _avatarId must be a name the loader can resolve
        // without a folder.
        Object objTemp = HKResLoad.GetInstance().Load(_avatarId, false, AssetBundleType.Prefab, null);
        GameObject preLoadGameObj = objTemp as GameObject;
        if (null != preLoadGameObj)
        {
            return HKSingletonMonoBehaviour<HKPoolsManager>.GetInstance().Take(preLoadGameObj, null, 3, 5);
        }
        return null;
    }

    /// <summary>
    /// 回收精灵对象
    /// </summary>
    public void RecoverSprite(GameObject _go)
    {
        if (null != _go)
        {
            // Only objects that carry an HKPoolTag with a known pool are restored.
            // HKPoolsManager.Recover destroys any other object.
            HKSingletonMonoBehaviour<HKPoolsManager>.GetInstance().Recover(_go);
        }
    }

    public void ClearAllSpritePool()
    {
        // Clears every Common pool, not just sprite pools, because all pools start in Common.
        HKSingletonMonoBehaviour<HKPoolsManager>.GetInstance().ClearPoolByEnv(PoolEnv.Common);
    }
}
