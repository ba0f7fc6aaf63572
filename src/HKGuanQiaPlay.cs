/*
 * Runs one level at a time: it loads a level configuration, spawns its traps, scene items and
 * mercenaries, and then, while the level state is Procing, advances the play clock and calls the
 * registered per-frame actions each frame. LordGuanQia first calls ClearGuanQia to undo the
 * previous level, then rebuilds the shared dictionaries and counters from the config and finally
 * switches the state through ToState. Monster groups, and traps that have a prefab, are created as
 * children of this object, so destroying the children in ClearGuanQia removes them. Item drops are
 * taken in order from per-type queues held in data, and the static helpers reach the shared state
 * through Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Scene-wide singleton reached through Instance; the static helpers such as LordQun, LordTrap and
/// DelTrap all act on that one instance and its config.
/// </summary>
public class HKGuanQiaPlay : HKSingletonMonoBehaviour<HKGuanQiaPlay>
{
    /// <summary>
    /// 结算结果 (GradeInfo.CombatResults)
    /// </summary>
    public static class GraduationResults
    {
        public const int Draw = 1;      //平局
        public const int Victory = 2;   //胜利
        public const int Fail = 3;      //失败
    }

    private static HKToolsUtil.DelayExecuteHandle awk;

    /// <summary>
    /// When not -1, the first Update loads the level with this index through LordGuanQia(int),
    /// which lets a level start without going through the normal entry flow.
    /// </summary>
    public int DebugPlayIndex = -1;

    [HideInInspector]
    public HKGuanQiaConfig config;

    /// <summary>
    /// Set in Start and cleared by the first Update, so the debug load below happens at most once
    /// per start.
    /// </summary>
    public bool LordNow;

    [HideInInspector]
    public GameObject CameraList;

    [HideInInspector]
    public GuanQiaPlayData data;

    /// <summary>
    /// Time of the previous Update. Update refreshes it on every frame, including frames outside
    /// Procing, so elapsed play time never includes paused or pre-start time.
    /// </summary>
    [HideInInspector]
    private float LastUpdateTime;

    /// <summary>
    /// Per-frame actions, grouped by trap index. Every list is called once per frame while the
    /// state is Procing. AddAction skips a delegate that is already in the list, and DelAction
    /// drops a whole index at once.
    /// </summary>
    private Dictionary<int, List<Action>> updateActionDictionary = new Dictionary<int, List<System.Action>>();

    /// <summary>
    /// Trap items grouped by GroupName. Regist puts a new item in the place of any item with the
    /// same id, so each group holds at most one item per id.
    /// </summary>
    private Dictionary<string, List<HKTrapItem>> trapsDictionary = new Dictionary<string, List<HKTrapItem>>();

    /// <summary>
    /// Live trap components keyed by their config ID; several traps sharing an ID share one list.
    /// RegistTrap fills it, and DelTrap and ClearGuanQia empty it.
    /// </summary>
    private Dictionary<int, List<HKTrapBase>> guanqiaTrapsdDictionary = new Dictionary<int, List<HKTrapBase>>();

    /// <summary>
    /// Named integer values copied from config.GuanQiaValues when a level loads. Dictionary.Add
    /// throws on a repeated name, so the names within one config must be unique.
    /// </summary>
    public Dictionary<string, int> GuanqiaValue = new Dictionary<string, int>();

    /// <summary>
    /// Plot NPC id to sprite. It backs FindPlotNpcSpriteL, IsPlotNpc and CameraLookAt, and
    /// ClearGuanQia empties it.
    /// </summary>
    public Dictionary<int, HKSpriteL> plotSpriteLDictionary = new Dictionary<int, HKSpriteL>();

    /// <summary>
    /// Named callbacks for traps. RegistTrapCallback replaces an existing entry with the same name
    /// instead of failing.
    /// </summary>
    public Dictionary<string, Action<int>> TrapCallback = new Dictionary<string, Action<int>>();

    public Transform NextWayPoint;

    /// <summary>
    /// Mercenary ids that SwitchMercen refuses to bring into the fight.
    /// </summary>
    public List<int> DeadMercenIds = new List<int>();

    /// <summary>
    /// Gates the static Log helper; Error always writes.
    /// </summary>
    public static bool isDebug;

    /// <summary>
    /// Starts as the total number of monsters over all groups when a level loads, and goes down by
    /// one for each DropItem call that takes a drop list. Normal monster drops compare it with the
    /// number of lists left.
    /// </summary>
    public int monsterCount;

    /// <summary>
    /// The three Log_ hooks are called when a trap loads, when a group loads, or when a trigger
    /// fires. ClearGuanQia sets all three to null.
    /// </summary>
    public Action<HKTrapBase> Log_LordTrap;

    public Action<HKMonsterQunPlay> Log_LordQun;

    public Action<NewTriggerBase, string> Log_Trigger;

    public bool hasEnter;

    private List<HKItemDataL> hasItemDataBases = new List<HKItemDataL>();

    public static HKGuanQiaPlay Instance
    {
        get
        {
            return HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance();
        }
    }

    private void Start()
    {
        LordNow = true;
    }

    /// <summary>
    /// Only the first frame after Start can load the debug level; after that the frame only runs
    /// when data exists.
    /// </summary>
    private void Update()
    {
        if (LordNow)
        {
            if (DebugPlayIndex != -1)
            {
                LordGuanQia(DebugPlayIndex);
            }
            LordNow = false;
        }
        if (data == null)
        {
            return;
        }
        // PassTime and the registered actions advance only in Procing; in Paurse, Finish or
        // Clearing the frame just refreshes the time stamp.
        if (data.currentState == GuanQiaState.Procing)
        {
            // Elapsed time is measured from the previous frame, not from the last Procing frame.
            // For example, after a 3 second pause, the first resumed frame adds only one frame's
            // time.
            float elapsed = Time.time - LastUpdateTime;
            data.PassTime += elapsed;
            // An action called here must not add to or remove from updateActionDictionary or its
            // lists directly, because changing a Dictionary or List while it is being enumerated
            // throws InvalidOperationException.
            foreach (List<Action> value in updateActionDictionary.Values)
            {
                using (List<System.Action>.Enumerator enumerator = value.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        System.Action action = enumerator.Current;
                        action();
                    }
                }
            }
        }
        // Refreshed in every state so that the next Procing frame measures only one frame of time.
        LastUpdateTime = Time.time;
    }

    /// <summary>
    /// Sends the server a request to leave the level identified by data.guanQiaId. Without local
    /// level data it only logs and sends nothing.
    /// </summary>
    public void ApplayLeaveGuanQia()
    {
        if (data == null)
        {
            HKDebug.LogOrange("本地副本信息丢失，错误。", "HKDEBUG");
            return;
        }
        HKDebug.LogBlue("申请离开副本", "HKDEBUG");
        HKRequestManager.getInstance().reqInsatanceLeave(data.guanQiaId);
    }

    public void LeaveGuanQia(bool _isDungeon)
    {
        // Cancels any pending Invoke of ApplayLeaveGuanQia scheduled by name, so that leaving does
        // not also send a late leave request.
        base.CancelInvoke("ApplayLeaveGuanQia");
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.PauseWindow);
        if (_isDungeon)
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().ShowOrHideHeroFollowMercen(false);
            // Schedules a countdown of five messages, one second apart. For i = 5 the delay is 0 s
            // and the text shows 5; for i = 1 the delay is 4 s and the text shows 1. The dungeon
            // grade screen then follows at 5 s.
            for (int i = 5; i > 0; i--)
            {
                // A fresh local for each pass gives every delayed message its own number instead
                // of the loop variable.
                int count = i;
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(5 - i, delegate
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("还有[77e8ef]{0}[-]秒进入结算", count), true);
                });
            }
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(5f, delegate
            {
                GradeShowManager.ShowDungeon();
            });
            HKDebug.LogOrange("显示地牢评价界面", "HKDEBUG");
            return;
        }
        // Outside dungeons the grade window opens at once, with the world map as the window to
        // show afterwards.
        GameObject gameObject = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.GradeWindow);
        gameObject.GetComponent<HKUIGradeWindow>().ShowGrade(HKUIDefine.WindowType.WorldMap);
        if (data != null)
        {
            HKDebug.LogBlue("当前评分为：" + data.Grade, "HKDEBUG");
            HKDebug.LogBlue("已经进入副本" + data.EnterTimes + "次了。", "HKDEBUG");
        }
    }

    /// <summary>
    /// Undoes a running level. It resets the hero, clears buffs, AI sub-nodes and disabled actions,
    /// destroys every child of this object, and removes monsters, plot NPCs and other players'
    /// mercenaries through HKSpriteManager. It also empties the per-level dictionaries and log
    /// hooks. trapsDictionary is not cleared, so its items carry across loads.
    /// </summary>
    public void ClearGuanQia()
    {
        HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().ResetCache();
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ResumeHuman();
        if (data != null)
        {
            // data itself is kept, so its counters survive a clear; only IsCanPass is reset.
            data.IsCanPass = true;
        }
        TrapCallback.Clear();
        GuanqiaValue.Clear();
        if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ui != null)
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ui.HideDialog();
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.mercenLs.Clear();
        }
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.SpriteBuff.RemoveAllBuff();
        if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Behavior != null)
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Behavior.RemoveAllSubNodes();
        }
        // Children are gathered first and destroyed afterwards. Destroy takes effect at the end of
        // the frame, so these objects still exist for the rest of this call.
        List<GameObject> children = new List<GameObject>();
        foreach (Transform item in base.transform)
        {
            children.Add(item.gameObject);
        }
        foreach (GameObject child in children)
        {
            UnityEngine.Object.Destroy(child);
        }
        // Local ids are copied out before any removal, so the monsters dictionary is not being
        // enumerated while RemoveSpriteById runs. The same pattern follows for plot NPCs and other
        // mercenaries.
        List<string> monsterIds = new List<string>();
        foreach (KeyValuePair<string, HKSpriteMonsterL> monster in HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().monsters)
        {
            monsterIds.Add(monster.Value.LocalId);
        }
        foreach (string monsterId in monsterIds)
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().RemoveSpriteById(monsterId);
        }
        List<string> plotNpcIds = new List<string>();
        foreach (KeyValuePair<string, HKPlotNpcL> plotNpcL in HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().PlotNpcLs)
        {
            plotNpcIds.Add(plotNpcL.Value.LocalId);
        }
        foreach (string plotNpcId in plotNpcIds)
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().RemoveSpriteById(plotNpcId);
        }
        plotSpriteLDictionary.Clear();
        List<string> mercenIds = new List<string>();
        foreach (KeyValuePair<string, HKMercenL> othermerMercenL in HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().OthermerMercenLs)
        {
            mercenIds.Add(othermerMercenL.Value.LocalId);
        }
        foreach (string mercenId in mercenIds)
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().RemoveSpriteById(mercenId);
        }
        // Cleared again here without condition, because the earlier clear only runs when the hero
        // has a ui.
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.mercenLs.Clear();
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.RemoveDisableAction(HKSpriteStateDisableActionDefine.SpellStart_WuDi);
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.RemoveDisableAction(HKSpriteStateDisableActionDefine.Banlock);
        updateActionDictionary.Clear();
        guanqiaTrapsdDictionary.Clear();
        DeadMercenIds.Clear();
        Log_LordQun = null;
        Log_LordTrap = null;
        Log_Trigger = null;
    }

    public void HeroInjured(int num)
    {
        if (data != null)
        {
            data.HeroInjuredNum += num;
        }
    }

    public void HeroDeath()
    {
        HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().TaskWithDead();
        // The server hears of the death only in a single-player instance; the local death count
        // below rises in every case.
        if (HKApplicationEvent.IsInSignleInstance())
        {
            HKRequestManager.getInstance().HeroDead();
        }
        if (data != null)
        {
            data.HeroDeathNum++;
        }
    }

    public void UseHp()
    {
        if (data != null)
        {
            data.UseMedicamentNum++;
        }
    }

    /// <summary>
    /// Records a picked-up item in data.PickUpDraops. Each entry with the same id gains one and
    /// lowers num by one. If num is still not zero afterwards, a new entry with count 1 is added.
    /// With num = 1 and no entry yet, Item(id, 1) is added; with num = 1 and an existing entry,
    /// that entry rises by one and nothing is added.
    /// </summary>
    public void PickupItem(int id, int num)
    {
        if (data == null)
        {
            return;
        }
        HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().TaskWithCollectThing(id);
        foreach (Item pickUpDraop in data.PickUpDraops)
        {
            if (pickUpDraop.id == id)
            {
                pickUpDraop.num++;
                num--;
            }
        }
        if (num != 0)
        {
            data.PickUpDraops.Add(new Item(id, 1));
        }
    }

    /// <summary>
    /// Takes the next drop list from the queue that matches the monster kind and hands its items to
    /// HKDroper at the monster's position. Doors use BreakItem, while Normal, Elite and Boss
    /// monsters use their own queues. Other kinds never drop. An early return leaves both the queue
    /// and monsterCount unchanged.
    /// </summary>
    public void DropItem(HKSpriteMonsterL _spriteMonsterL, int _dropMax = 30, float _probalility = 0f, Action<HKItemDataBase> _action = null)
    {
        Vector3 position = _spriteMonsterL.HKTransform.position;
        List<Item> list = null;
        if (_spriteMonsterL is HKMonster_Door)
        {
            if (data.BreakItem.Count <= 0)
            {
                return;
            }
            // While fewer break lists remain than the sprite manager's breakitems, a door skips
            // its drop whenever the roll is above 0.3, which happens about 70% of the time. When
            // the counts are equal, the first door always drops.
            if (data.BreakItem.Count < HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().breakitems.Count && UnityEngine.Random.Range(0f, 1f) > 0.3f)
            {
                return;
            }
            list = data.BreakItem[0];
            data.BreakItem.Remove(list);
        }
        else if ((int)_spriteMonsterL.Data.m_type == (int)HKSpriteDefine.HKMonsterTypes.Normal)
        {
            if (data.MonsterDrops.Count <= 0)
            {
                return;
            }
            // Same rule for normal monsters, compared with monsterCount. With 10 monsters and 4
            // lists, 4 < 10, so each kill has about a 30% chance to drop. Each drop lowers both
            // numbers, so drops become certain once the lists catch up with the remaining
            // monsters.
            if (data.MonsterDrops.Count < monsterCount && UnityEngine.Random.Range(0f, 1f) > 0.3f)
            {
                return;
            }
            list = data.MonsterDrops[0];
            data.MonsterDrops.Remove(list);
            Log("怪物掉落还剩：" + data.MonsterDrops.Count());
        }
        else if ((int)_spriteMonsterL.Data.m_type == (int)HKSpriteDefine.HKMonsterTypes.Elite)
        {
            if (data.EliteDrops.Count <= 0)
            {
                return;
            }
            // Elite and Boss kills always take the front list while any remain, with no random
            // roll.
            list = data.EliteDrops[0];
            data.EliteDrops.Remove(list);
            Log("精英掉落还剩：" + data.EliteDrops.Count());
        }
        else if ((int)_spriteMonsterL.Data.m_type == (int)HKSpriteDefine.HKMonsterTypes.Boss)
        {
            if (data.BossDrops.Count <= 0)
            {
                return;
            }
            list = data.BossDrops[0];
            data.BossDrops.Remove(list);
            Log("Boss掉落还剩：" + data.BossDrops.Count());
        }
        else
        {
            if ((int)_spriteMonsterL.Data.m_type == (int)HKSpriteDefine.HKMonsterTypes.WorldBoss)
            {
                HKDebug.Log("策划说怪物类型为4的不掉落", "g", "HKDEBUG");
                return;
            }
            HKDebug.Log("我们说了这里一切都不掉落.除非有新的通知.", "g", "HKDEBUG");
            return;
        }
        List<HKItemDataBase> drops = new List<HKItemDataBase>();
        foreach (Item item in list)
        {
            // Item data is looked up once per entry and added num times, so one entry with num 3
            // yields three drops that share the same data object.
            HKItemDataBase itemDataById = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(item.id);
            for (int i = 0; i < item.num; i++)
            {
                Log(_spriteMonsterL.Data.m_name_i18n + "死亡，掉落：" + item.id);
                drops.Add(itemDataById);
            }
        }
        // Reached only when a list was taken, so kills that drop nothing do not lower
        // monsterCount.
        monsterCount--;
        if (drops.Count != 0)
        {
            HKDebug.Log("当前掉落:" + drops.Count + "件装备", "g", "HKDEBUG");
            HKDroper.AddDrop(drops.ToArray(), position, _action);
        }
    }

    /// <summary>
    /// Loads the config for the given level, first through HKResLoad and then from Resources, and
    /// stores it in the config field as a side effect. It returns the distinct monster ids used by
    /// all groups under Monster; the Npc list is always returned empty. It returns null when
    /// neither source has the config.
    /// </summary>
    public Dictionary<HKSpriteDefine.HKSpriteType, List<int>> GetMonsterList(int _GuanQiaId)
    {
        config = (HKGuanQiaConfig)HKResLoad.GetInstance().LoadConfig("GuanQiaConfig_" + _GuanQiaId);
        if (config == null)
        {
            config = Resources.Load<HKGuanQiaConfig>("HKAsset/GuanQia/GuanQiaConfig_" + _GuanQiaId);
        }
        if (config == null)
        {
            HKDebug.Error("关卡ID错误", "HKDEBUG");
            return null;
        }
        Dictionary<HKSpriteDefine.HKSpriteType, List<int>> dictionary = new Dictionary<HKSpriteDefine.HKSpriteType, List<int>>();
        dictionary.Add(HKSpriteDefine.HKSpriteType.Monster, new List<int>());
        dictionary.Add(HKSpriteDefine.HKSpriteType.Npc, new List<int>());
        foreach (MonsterQunConfig monsterQun in config.MonsterQuns)
        {
            foreach (MonsterConfig monsterConfig in monsterQun.MonsterConfigs)
            {
                // Contains keeps each monster id once, even when several groups use the same
                // monster.
                if (!dictionary[HKSpriteDefine.HKSpriteType.Monster].Contains(monsterConfig.MonsterID))
                {
                    dictionary[HKSpriteDefine.HKSpriteType.Monster].Add(monsterConfig.MonsterID);
                }
            }
        }
        return dictionary;
    }

    /// <summary>
    /// Tries HKGuanQiaDebug configs first, then the resource config with the same index. When
    /// neither exists it logs and leaves the current level running.
    /// </summary>
    public void LordGuanQia(int _index)
    {
        config = HKGuanQiaDebug.GetConfig(_index);
        if (config != null)
        {
            ClearGuanQia();
            LordGuanQia(config);
            return;
        }
        config = (HKGuanQiaConfig)HKResLoad.GetInstance().LoadConfig("GuanQiaConfig_" + _index);
        if (config == null)
        {
            config = Resources.Load<HKGuanQiaConfig>("HKAsset/GuanQia/GuanQiaConfig_" + _index);
        }
        if (config == null)
        {
            HKDebug.Log("[关卡生成器:<r>]找不到指定的关卡文件：HKAsset/GuanQia/GuanQiaConfig_" + _index, "g", "HKDEBUG");
        }
        else
        {
            LordGuanQia(config);
        }
    }

    /// <summary>
    /// Builds a level from a config. The order matters: ClearGuanQia removes the old level, the
    /// scene trap container is set up, monsterCount is computed, auto traps and scene items are
    /// spawned, named values are filled, the clock is reset, and the state finally moves to
    /// Procing.
    /// </summary>
    public void LordGuanQia(HKGuanQiaConfig _config)
    {
        if (null == _config)
        {
            HKDebug.Error("传入的config为空，请检查读取出的副本配置", "HKDEBUG");
            return;
        }
        ClearGuanQia();
        // An existing data object is reused, so its counters and currentState carry over. The
        // final ToState(Procing) succeeds only from None, Procing or Paurse.
        if (data == null)
        {
            data = new GuanQiaPlayData();
        }
        config = _config;
        HKAi_Behavior.MonsterAi = true;
        // Uses the first HKGearConfig whose parent's name contains "Gear" and whose parent has no
        // HKGearConfig of its own. That parent gets an HKSceneTrapContainer, added if missing, and
        // is initialised once; the loop stops there.
        HKGearConfig[] gearConfigs = FindObjectsOfType<HKGearConfig>();
        GameObject gameObject = null;
        foreach (HKGearConfig hKGearConfig in gearConfigs)
        {
            Transform parent = hKGearConfig.transform.parent;
            if (parent == null)
            {
                continue;
            }
            if (parent.name.Contains("Gear") && parent.GetComponent<HKGearConfig>() == null)
            {
                gameObject = parent.gameObject;
                HKSceneTrapContainer hKSceneTrapContainer = gameObject.GetComponent<HKSceneTrapContainer>();
                if (hKSceneTrapContainer == null)
                {
                    hKSceneTrapContainer = gameObject.AddComponent<HKSceneTrapContainer>();
                }
                hKSceneTrapContainer.Init();
                HKDebug.Log("初始化了场景机关:" + hKSceneTrapContainer.name, "g", "HKDEBUG");
                break;
            }
        }
        monsterCount = 0;
        // Totals the monsters of every group. For example, groups with 3 and 5 monsters give
        // monsterCount = 8.
        foreach (MonsterQunConfig monsterQun in config.MonsterQuns)
        {
            monsterCount += monsterQun.MonsterConfigs.Count;
        }
        // LordTrap takes a position in config.Traps, not a trap ID, so the loop index is passed.
        for (int j = 0; j < config.Traps.Count; j++)
        {
            if (config.Traps[j].IsAutoSet)
            {
                LordTrap(j);
            }
        }
        foreach (SceneItemConfig sceneItem in config.SceneItems)
        {
            // A temporary object turns the stored transform string into a position and rotation.
            // It is destroyed once the item has been placed.
            GameObject transformHolder = new GameObject();
            HKTranslateTools.StringToTransform(sceneItem.hkDalroDexTransform, transformHolder.transform);
            HKSpriteL hKSpriteL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddSceneItemEnterMap(sceneItem.ConfigID, transformHolder.transform.position, transformHolder.transform.localRotation);
            UnityEngine.Object.Destroy(transformHolder);
            if (hKSpriteL == null)
            {
                HKDebug.Error("静态物品初始化错误，id：" + sceneItem.ConfigID, "HKDEBUG");
                continue;
            }
            hKSpriteL.gameObject.name = "SceneTrap_" + sceneItem.ID;
            // A DeadTrap other than -1 is a position in config.Traps that loads when this item
            // dies. A behavior is created if needed so that the death action has somewhere to
            // live.
            if (sceneItem.DeadTrap != -1)
            {
                // A local copy gives the death closure its own reference to this scene item.
                SceneItemConfig sceneItem2 = sceneItem;
                if (hKSpriteL.Behavior == null)
                {
                    hKSpriteL.Behavior = new HKAi_Behavior(hKSpriteL);
                }
                hKSpriteL.Behavior.DeadActions.Add(delegate
                {
                    LordTrap(sceneItem2.DeadTrap);
                });
            }
        }
        foreach (GuanQiaValue guanQiaValue in config.GuanQiaValues)
        {
            GuanqiaValue.Add(guanQiaValue.Name, guanQiaValue.Value);
        }
        // Resetting the time stamp keeps the loading time out of the first Procing frame's elapsed
        // time.
        LastUpdateTime = Time.time;
        data.PassTime = 0f;
        HKComboWindow.ClearCombo();
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.hp = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.hp_max;
        string currentSceneNameByRuntime = HKToolsUtil.GetCurrentSceneNameByRuntime();
        // Mercenaries join only in scenes whose name contains "Instance" or in HKScene_QueRomit.
        // Config 1007 gets a fixed mercenary instead of the player's own, one second after
        // loading.
        if (currentSceneNameByRuntime.Contains("Instance") || currentSceneNameByRuntime == "HKScene_QueRomit")
        {
            if (_config.ID == 1007)
            {
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1f, AddMercen_C1S7);
            }
            else
            {
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1f, AddMercen);
            }
        }
        HKDebug.Log("[关卡生成器:<g>]找到了关卡,关卡名字为：" + config.Name, "g", "HKDEBUG");
        ToState(GuanQiaState.Procing);
    }

    /// <summary>
    /// Brings in the player's own mercenary. From m_indexDic it picks the entry with the smallest
    /// key below 100 whose base data can be found, and spawns it beside the hero.
    /// </summary>
    private void AddMercen()
    {
        if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero == null)
        {
            return;
        }
        HKMercenBaseData hKMercenBaseData = null;
        if (HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_indexDic.Count > 0)
        {
            int lowestKey = 100;
            int mercenId = -1;
            // For example, with {2 → 40, 0 → 17} and both ids found, key 0 wins and mercenary 17
            // is spawned. Keys of 100 or more are never chosen.
            foreach (KeyValuePair<int, int> item in HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_indexDic)
            {
                HKMercenBaseData mercenBaseDataById = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetMercenBaseDataById(item.Value);
                if (mercenBaseDataById != null && item.Key < lowestKey)
                {
                    lowestKey = item.Key;
                    mercenId = item.Value;
                }
            }
            if (mercenId != -1)
            {
                hKMercenBaseData = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetMercenBaseDataById(mercenId);
            }
        }
        else
        {
            HKDebug.Log("角色没有佣兵出战", "g", "HKDEBUG");
        }
        // When entries exist but none could be used, the player sees the vitality message; with no
        // entries the method returns without a message.
        if (hKMercenBaseData == null)
        {
            if (HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_indexDic.Count > 0)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(" 佣兵活力值不足60，无法出战", false);
            }
            return;
        }
        List<Vector3> posInRangeBySpriteMove = HKFindTools.GetPosInRangeBySpriteMove(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position, 5f, 2f);
        Vector3 position = posInRangeBySpriteMove[0];
        // Lifted 0.1 above the found point, likely so the mercenary is not placed inside the
        // ground.
        position.y += 0.1f;
        HKMercenL hKMercenL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMercenEnterMap(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero, hKMercenBaseData, position, Vector3.zero, hKMercenBaseData);
        if (hKMercenL == null)
        {
            HKDebug.Error(" 佣兵添加错误", "HKDEBUG");
            return;
        }
        HKDebug.Log(hKMercenL.Data.local_sprite_resistance.ResistanceDown + " " + hKMercenL.Data.local_sprite_resistance.ResistanceHit, "abc", "HKDEBUG");
        hKMercenL.MoveEffect();
        // The AI is created now but only enters one second later.
        hKMercenL.Behavior = new HKAi_Behavior(hKMercenL);
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1f, delegate
        {
            hKMercenL.Behavior.Enter();
        });
        if (HKDevSystemConfig.MercenSwitch)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().UpdateWindow(HKUIDefine.WindowType.MercenSwitchWindow);
        }
    }

    /// <summary>
    /// Spawns a fixed mercenary for config 1007, built locally from model (1260, 4) at level 15 and
    /// not taken from the player's mercenaries. When the model is missing, a default-filled data
    /// object is still spawned.
    /// </summary>
    private void AddMercen_C1S7()
    {
        if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero == null)
        {
            return;
        }
        HKMercenBaseData hKMercenBaseData = new HKMercenBaseData();
        HKMercenModel mercenSpellModel = HKSingletonMonoBehaviour<HKMercenModelManager>.GetInstance().GetMercenSpellModel(1260, 4);
        if (mercenSpellModel != null)
        {
            hKMercenBaseData.configId = mercenSpellModel.id;
            hKMercenBaseData.starServer = mercenSpellModel.star;
            hKMercenBaseData.level = 15;
            hKMercenBaseData.haloId = 0;
            hKMercenBaseData.haloLevel = 0;
            hKMercenBaseData.index = 0;
            hKMercenBaseData.loyalty = 100;
            hKMercenBaseData.exp = 0;
            hKMercenBaseData.expAll = HKSingletonMonoBehaviour<HKMercenModelUpgradeManager>.GetInstance().GetLevelBasicsExp(hKMercenBaseData.level) + hKMercenBaseData.exp;
            hKMercenBaseData.nextExp = 0;
            hKMercenBaseData.spellPoint = 0;
            List<int> skillList = mercenSpellModel.SkillList;
            List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>();
            for (int i = 0; i < skillList.Count; i++)
            {
                KeyValuePair<int, int> item = new KeyValuePair<int, int>(skillList[i], 1);
                list.Add(item);
            }
            hKMercenBaseData.spellData = list;
            hKMercenBaseData.spellCount = ((list != null) ? list.Count : 0);
            // Stats grow linearly with level. For example, with a base hp of 100 and add_hp of 10,
            // level 15 gives 100 + 14 × 10 = 240.
            hKMercenBaseData.hp = mercenSpellModel.hp + (hKMercenBaseData.level - 1) * mercenSpellModel.add_hp;
            hKMercenBaseData.attack = mercenSpellModel.attack + (hKMercenBaseData.level - 1) * mercenSpellModel.add_attack;
            hKMercenBaseData.defense = mercenSpellModel.defence + (hKMercenBaseData.level - 1) * mercenSpellModel.add_defence;
            hKMercenBaseData.critical = mercenSpellModel.critical;
            hKMercenBaseData.critical_break = mercenSpellModel.critical_break;
            hKMercenBaseData.critical_multiple = (int)mercenSpellModel.critical_multiple;
            hKMercenBaseData.critical_break_multiple = (int)mercenSpellModel.critical_break_multiple;
            hKMercenBaseData.m_netMercen = false;
            hKMercenBaseData.PowerValue = 0;
        }
        List<Vector3> posInRange = HKFindTools.GetPosInRange(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position, 3f, 2f, 1);
        Vector3 position = posInRange[0];
        position.y += 0.1f;
        HKMercenL hKMercenL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMercenEnterMap(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero, hKMercenBaseData, position, Vector3.zero, hKMercenBaseData);
        if (hKMercenL == null)
        {
            HKDebug.Error(" 佣兵添加错误", "HKDEBUG");
            return;
        }
        hKMercenL.MoveEffect();
        hKMercenL.Behavior = new HKAi_Behavior(hKMercenL);
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1f, delegate
        {
            hKMercenL.Behavior.Enter();
        });
    }

    /// <summary>
    /// id is a position in config.MonsterQuns. The group object is placed under this singleton at
    /// QunPotin, so ClearGuanQia destroys it.
    /// </summary>
    public static void LordQun(int id)
    {
        if (Instance.config == null)
        {
            HKDebug.Log("[关卡播放器:<r>]草，先初始化一下关卡懂么。懂么，懂么。还能不能让人好好做一个安静的美男子了。", "g", "HKDEBUG");
            return;
        }
        if (id >= Instance.config.MonsterQuns.Count)
        {
            HKDebug.Log("[关卡播放器:<r>]尼玛，你又忽悠我。给我一个不存在的群id。", "g", "HKDEBUG");
            return;
        }
        MonsterQunConfig monsterQunConfig = Instance.config.MonsterQuns[id];
        GameObject gameObject = new GameObject();
        gameObject.transform.parent = Instance.transform;
        gameObject.transform.position = HKTranslateTools.StringToVector3(monsterQunConfig.QunPotin);
        HKMonsterQunPlay hKMonsterQunPlay = gameObject.AddComponent<HKMonsterQunPlay>();
        // Config must be set before Init, which works from it.
        hKMonsterQunPlay.Config = monsterQunConfig;
        hKMonsterQunPlay.Init();
        if (Instance.Log_LordQun != null)
        {
            Instance.Log_LordQun(hKMonsterQunPlay);
        }
    }

    public HKSpriteL FindPlotNpcSpriteL(int _PlotNpcID)
    {
        if (plotSpriteLDictionary.ContainsKey(_PlotNpcID))
        {
            return plotSpriteLDictionary[_PlotNpcID];
        }
        HKDebug.Error("没有找到剧情NPC：" + _PlotNpcID, "HKDEBUG");
        return null;
    }

    public bool IsPlotNpc(HKSpriteL _spriteL)
    {
        return plotSpriteLDictionary.Values.Any((HKSpriteL spritel) => spritel == _spriteL);
    }

    /// <summary>
    /// Destroys the first child group whose Config.ID equals id. This compares with the group's ID,
    /// not with a position in MonsterQuns as LordQun uses.
    /// </summary>
    public static void DelQun(int id)
    {
        HKMonsterQunPlay[] componentsInChildren = Instance.transform.GetComponentsInChildren<HKMonsterQunPlay>();
        foreach (HKMonsterQunPlay hKMonsterQunPlay in componentsInChildren)
        {
            if (hKMonsterQunPlay.Config.ID == id)
            {
                UnityEngine.Object.Destroy(hKMonsterQunPlay.gameObject);
                break;
            }
        }
    }

    /// <summary>
    /// Destroys every trap stored under this config ID and removes the key. The loop walks the list
    /// obtained before any removal, so the repeated Remove calls do not stop it. A null or
    /// destroyed entry ends the loop, and if it comes first the key stays in place.
    /// </summary>
    public static void DelTrap(int _id)
    {
        if (!Instance.guanqiaTrapsdDictionary.ContainsKey(_id))
        {
            HKDebug.LogOrange("没有找到机关：" + _id, "HKDEBUG");
            return;
        }
        foreach (HKTrapBase item in Instance.guanqiaTrapsdDictionary[_id])
        {
            if (item == null || item.gameObject == null)
            {
                HKDebug.Error("要删除的机关被提前删除了,特么快改.ID：" + _id, "HKDEBUG");
                break;
            }
            UnityEngine.Object.Destroy(item.gameObject);
            Instance.guanqiaTrapsdDictionary.Remove(_id);
        }
    }

    /// <summary>
    /// Returns the stored list itself, so changes made by the caller affect the registry. Returns
    /// null when the ID is unknown.
    /// </summary>
    public static List<HKTrapBase> GetTrap(int id)
    {
        if (Instance.guanqiaTrapsdDictionary.ContainsKey(id))
        {
            return Instance.guanqiaTrapsdDictionary[id];
        }
        return null;
    }

    /// <summary>
    /// Files a live trap under its config ID, creating the list on first use.
    /// </summary>
    public static void RegistTrap(HKTrapBase _trap)
    {
        if (Instance.guanqiaTrapsdDictionary.ContainsKey(_trap.config.ID))
        {
            Instance.guanqiaTrapsdDictionary[_trap.config.ID].Add(_trap);
        }
        else
        {
            Instance.guanqiaTrapsdDictionary.Add(_trap.config.ID, new List<HKTrapBase>
      {
        _trap
      });
        }
    }

    /// <summary>
    /// id is a position in config.Traps. The upper bound is checked first; a negative id such as -1
    /// passes that check, and the indexer's ArgumentOutOfRangeException is caught and logged.
    /// </summary>
    public static void LordTrap(int id)
    {
        if (Instance.config == null)
        {
            HKDebug.Log("[关卡播放器:<r>]草，先初始化一下关卡懂么。懂么，懂么。还能不能让人好好做一个安静的美男子了。", "g", "HKDEBUG");
            return;
        }
        if (id >= Instance.config.Traps.Count)
        {
            HKDebug.Log("[关卡播放器:<r>]尼玛，你又忽悠我。给我一个不存在的机关id。", "g", "HKDEBUG");
            return;
        }
        TrapConfig trapConfig = null;
        try
        {
            trapConfig = Instance.config.Traps[id];
        }
        catch (Exception)
        {
            HKDebug.Error("不存在的机关ID被加载了：" + id, "HKDEBUG");
            return;
        }
        HKDebug.Log("加载了机关：" + trapConfig.ID, "g", "HKDEBUG");
        GameObject gameObject = null;
        if (!string.IsNullOrEmpty(trapConfig.TrapPreName))
        {
            // TrapPreName is a Resources path. A found prefab becomes a child of this singleton
            // and keeps the prefab's layer. A missing prefab leaves an empty, unparented object
            // with no HKTrapBase, so Init is skipped.
            GameObject prefab = Resources.Load<GameObject>(trapConfig.TrapPreName);
            if (prefab != null)
            {
                gameObject = NGUITools.AddChild(Instance.gameObject, prefab);
                gameObject.layer = prefab.layer;
            }
            else
            {
                gameObject = new GameObject();
                HKDebug.Error("找不到机关：" + trapConfig.TrapPreName + "在机关群：" + id, "HKDEBUG");
            }
        }
        else
        {
            gameObject = new GameObject();
        }
        gameObject.name = trapConfig.Name;
        // Position, rotation and scale all come from strings in the config, and so does the
        // collider when the prefab has a BoxCollider.
        gameObject.transform.position = HKTranslateTools.StringToVector3(trapConfig.Position);
        gameObject.transform.eulerAngles = HKTranslateTools.StringToVector3(trapConfig.Rotation);
        gameObject.transform.localScale = HKTranslateTools.StringToVector3(trapConfig.LocalScale);
        BoxCollider component = gameObject.GetComponent<BoxCollider>();
        if (component != null)
        {
            component.size = HKTranslateTools.StringToVector3(trapConfig.colliderSize);
            component.center = HKTranslateTools.StringToVector3(trapConfig.colliderCenter);
        }
        HKTrapBase hKTrapBase = gameObject.GetComponent<HKTrapBase>();
        if (hKTrapBase != null)
        {
            hKTrapBase.Init(trapConfig);
            if (Instance.Log_LordTrap != null)
            {
                Instance.Log_LordTrap(hKTrapBase);
            }
        }
        else
        {
            HKDebug.Log("[关卡播放器:<r>]没拿到机关配置", "g", "HKDEBUG");
        }
    }

    /// <summary>
    /// Puts one mercenary in the fight. It returns false if the mercenary is dead or already
    /// active. Otherwise it hides every other active mercenary and tells the server each one died,
    /// reactivates the requested one if it exists but is hidden, and spawns it anew when no hidden
    /// copy was found.
    /// </summary>
    public bool SwitchMercen(int _mercenId)
    {
        if (DeadMercenIds.Contains(_mercenId))
        {
            return false;
        }
        HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        foreach (HKMercenL value in hero.mercenLs.Values)
        {
            if (value == null)
            {
                continue;
            }
            if (value.serverID == _mercenId && value.gameObject.activeSelf)
            {
                return false;
            }
        }
        // Others are hidden before the target is shown, so the server hears of the old mercenary's
        // death before the new one's birth.
        bool revived = false;
        foreach (HKMercenL mercenL in hero.mercenLs.Values)
        {
            // Null entries are skipped here, as in the first loop.
            if (mercenL != null && mercenL.serverID != _mercenId && mercenL.gameObject.activeSelf)
            {
                mercenL.gameObject.SetActive(false);
                mercenL.ui.gameObject.SetActive(false);
                HKRequestManager.getInstance().reqMercenLDeadInInstace(mercenL.serverID);
            }
        }
        foreach (HKMercenL mercenL in hero.mercenLs.Values)
        {
            if (mercenL != null && mercenL.serverID == _mercenId && !mercenL.gameObject.activeSelf)
            {
                mercenL.gameObject.SetActive(true);
                mercenL.ui.gameObject.SetActive(true);
                HKRequestManager.getInstance().reqMercenLBornInInstance(mercenL.serverID);
                revived = true;
            }
        }
        if (revived)
        {
            return true;
        }
        return AddMercen(_mercenId);
    }

    /// <summary>
    /// Spawns the mercenary whose id matches an entry in m_mercenNetData. It returns false when
    /// there is no hero, no such entry, or the spawn fails.
    /// </summary>
    private bool AddMercen(int _mercenId)
    {
        if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero == null)
        {
            return false;
        }
        HKMercenBaseData hKMercenBaseData = null;
        foreach (HKMercenBaseData mercenNetDatum in HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_mercenNetData)
        {
            if (mercenNetDatum.id == _mercenId)
            {
                hKMercenBaseData = mercenNetDatum;
                break;
            }
        }
        if (hKMercenBaseData == null)
        {
            if (HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_indexDic.Count > 0)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(" 佣兵活力值不足60，无法出战", false);
            }
            return false;
        }
        List<Vector3> posInRangeBySpriteMove = HKFindTools.GetPosInRangeBySpriteMove(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position, 5f, 2f);
        Vector3 position = posInRangeBySpriteMove[0];
        position.y += 0.1f;
        HKMercenL hKMercenL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMercenEnterMap(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero, hKMercenBaseData, position, Vector3.zero, hKMercenBaseData);
        if (hKMercenL == null)
        {
            HKDebug.Error(" 佣兵添加错误", "HKDEBUG");
            return false;
        }
        hKMercenL.MoveEffect();
        hKMercenL.Behavior = new HKAi_Behavior(hKMercenL);
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1f, delegate
        {
            hKMercenL.Behavior.Enter();
        });
        return true;
    }

    /// <summary>
    /// Empty names or null actions are rejected with an error; a name already present has its
    /// callback replaced.
    /// </summary>
    public void RegistTrapCallback(string _name, Action<int> _action)
    {
        if (string.IsNullOrEmpty(_name) || _action == null)
        {
            HKDebug.Error("神经病，传点靠谱的参数进来.", "HKDEBUG");
        }
        else if (TrapCallback.ContainsKey(_name))
        {
            TrapCallback[_name] = _action;
        }
        else
        {
            TrapCallback.Add(_name, _action);
        }
    }

    /// <summary>
    /// The same delegate is added only once per index. Delegate equality compares target and
    /// method, so two separate lambdas both get added.
    /// </summary>
    public void AddAction(int _trapIndex, Action _action)
    {
        if (!updateActionDictionary.ContainsKey(_trapIndex))
        {
            updateActionDictionary.Add(_trapIndex, new List<System.Action>
      {
        _action
      });
        }
        else if (!updateActionDictionary[_trapIndex].Contains(_action))
        {
            updateActionDictionary[_trapIndex].Add(_action);
        }
    }

    /// <summary>
    /// Removes every action registered under this index at once.
    /// </summary>
    public void DelAction(int _trapIndex)
    {
        if (updateActionDictionary.ContainsKey(_trapIndex))
        {
            updateActionDictionary.Remove(_trapIndex);
        }
    }

    /// <summary>
    /// A group is created on first use. An item whose id already exists in its group replaces that
    /// entry; otherwise it is appended.
    /// </summary>
    public void Regist(HKTrapItem item)
    {
        if (!trapsDictionary.ContainsKey(item.GroupName))
        {
            trapsDictionary.Add(item.GroupName, new List<HKTrapItem>
      {
        item
      });
        }
        else if (trapsDictionary[item.GroupName].Any((HKTrapItem _item) => item.id == _item.id))
        {
            for (int i = 0; i < trapsDictionary[item.GroupName].Count; i++)
            {
                if (trapsDictionary[item.GroupName][i].id == item.id)
                {
                    trapsDictionary[item.GroupName][i] = item;
                }
            }
        }
        else
        {
            trapsDictionary[item.GroupName].Add(item);
        }
    }

    /// <summary>
    /// A missing group yields a new empty list that is not stored, so adding to it does not
    /// register anything.
    /// </summary>
    public List<HKTrapItem> GetTrap(string _groupName)
    {
        return (!trapsDictionary.ContainsKey(_groupName)) ? new List<HKTrapItem>() : trapsDictionary[_groupName];
    }

    /// <summary>
    /// Walks the keys to find the group, then returns the first item with the id, or null.
    /// </summary>
    public HKTrapItem GetTrap(string _groupName, int _id)
    {
        foreach (string key in trapsDictionary.Keys)
        {
            if (key == _groupName)
            {
                foreach (HKTrapItem item in trapsDictionary[_groupName])
                {
                    if (item.id == _id)
                    {
                        return item;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Allowed transitions: None (not started yet) to Procing; Procing to Paurse or Finish; Paurse to Procing or
    /// Finish; Finish to Clearing. Asking for the current state returns true without a change. Any
    /// other request logs an error and returns false.
    /// </summary>
    public bool ToState(GuanQiaState _state)
    {
        // Without level data no transition is possible and false is returned.
        if (data == null)
        {
            return false;
        }
        HKDebug.Log("关卡状态尝试转换到：" + _state, "g", "关卡编辑器");
        if (data.currentState == _state)
        {
            return true;
        }
        if (data.currentState == GuanQiaState.None && _state == GuanQiaState.Procing)
        {
            data.currentState = GuanQiaState.Procing;
            return true;
        }
        if (data.currentState == GuanQiaState.Procing)
        {
            if (_state == GuanQiaState.Paurse || _state == GuanQiaState.Finish)
            {
                data.currentState = _state;
                return true;
            }
        }
        if (data.currentState == GuanQiaState.Paurse && (_state == GuanQiaState.Finish || _state == GuanQiaState.Procing))
        {
            data.currentState = _state;
            return true;
        }
        if (data.currentState == GuanQiaState.Finish && _state == GuanQiaState.Clearing)
        {
            data.currentState = _state;
            return true;
        }
        HKDebug.Error("关卡转换到：" + _state + "失败，当前状态：" + Instance.data.currentState, "关卡编辑器");
        return false;
    }

    /// <summary>
    /// Moves the main camera to a target over one second and then makes the camera follow it. Plot
    /// id 99 means the hero and is checked before the plot NPC dictionary. _finishAction receives
    /// false when there is no target or camera, or when the camera simply snaps, and true after the
    /// tween ends.
    /// </summary>
    public static void CameraLookAt(int _plotID, Action<bool> _finishAction)
    {
        HKSpriteL hKSpriteL = null;
        if (_plotID != 99 && Instance.plotSpriteLDictionary.ContainsKey(_plotID))
        {
            hKSpriteL = Instance.plotSpriteLDictionary[_plotID];
        }
        if (_plotID == 99)
        {
            hKSpriteL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        }
        if (hKSpriteL == null)
        {
            Error("没有找到剧情ID为:" + _plotID + "的目标,镜头移动失败");
            _finishAction(false);
            return;
        }
        Log("摄像机看角色：" + hKSpriteL.Data.m_name_i18n + "PlotId:" + _plotID);
        // Looks for a CameraAnchor child, creating one 1.301 above the sprite's origin when it is
        // missing.
        Transform transform = hKSpriteL.transform.FindChild("CameraAnchor");
        if (transform == null)
        {
            transform = new GameObject("CameraAnchor").transform;
            transform.parent = hKSpriteL.transform;
            transform.localPosition = new Vector3(0f, 1.301f, 0f);
        }
        Camera mainCamera = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera();
        if (mainCamera == null)
        {
            HKDebug.Error("错误，找不到主摄像机。", "HKDEBUG");
            _finishAction(false);
        }
        else
        {
            TweenTransform component = mainCamera.GetComponent<TweenTransform>();
            if (component != null)
            {
                // Any earlier camera tween is removed so that two tweens do not move the camera at
                // once.
                UnityEngine.Object.Destroy(component);
            }
            HKSmoothFollow smooth = mainCamera.GetComponent<HKSmoothFollow>();
            smooth.enabled = false;
            // With no current follow target there is no offset to keep, so the camera switches
            // straight to the new anchor.
            if (smooth.target == null)
            {
                smooth.target = transform;
                smooth.enabled = true;
                _finishAction(false);
            }
            else
            {
                GameObject gameObject = new GameObject(" Create by HKGuanQiaPlay.cs");
                Transform target = smooth.target.transform;
                // The destination keeps the camera's current offset from its old target. For
                // example, with the camera at (0,5,-8) and the target at (0,0,0), an anchor at
                // (10,1.3,0) gives a destination of (10,6.3,-8).
                Vector3 offset = mainCamera.transform.position - target.position;
                gameObject.transform.position = transform.position;
                gameObject.transform.eulerAngles = mainCamera.transform.eulerAngles;
                gameObject.transform.position += offset;
                TweenTransform tween = mainCamera.gameObject.AddComponent<TweenTransform>();
                tween.style = UITweener.Style.Once;
                List<Keyframe> list = new List<Keyframe>
        {
          new Keyframe(0f, 0f),
          new Keyframe(1f, 1f)
        };
                tween.animationCurve = new AnimationCurve(list.ToArray());
                tween.from = mainCamera.transform;
                tween.to = gameObject.transform;
                tween.duration = 1f;
                if (_finishAction != null)
                {
                    // Once the tween ends, follow is turned back on for the new anchor and the
                    // temporary destination object and tween are destroyed.
                    tween.SetOnFinished(delegate
                    {
                        _finishAction(true);
                        smooth.target = transform;
                        smooth.enabled = true;
                        UnityEngine.Object.Destroy(gameObject);
                        UnityEngine.Object.Destroy(tween);
                    });
                }
                tween.PlayForward();
            }
        }
    }

    /// <summary>
    /// Points the smooth follow back at the hero's camera anchor and turns it on, with no tween.
    /// </summary>
    public static void CameraBackRole()
    {
        Log("摄像机看主角");
        HKSmoothFollow hKSmoothFollow = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow();
        hKSmoothFollow.target = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.cameraAnchor;
        hKSmoothFollow.enabled = true;
    }

    /// <summary>
    /// Shows or hides the hero's mercenaries only through their mesh renderers; their objects stay
    /// active.
    /// </summary>
    public void HideMercenL(bool _isHide)
    {
        HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        if (hero == null)
        {
            return;
        }
        foreach (KeyValuePair<string, HKMercenL> mercenL in hero.mercenLs)
        {
            if (mercenL.Value != null)
            {
                mercenL.Value.ShowOrHideByMeshRender(!_isHide);
            }
        }
    }

    public static void Log(string _str)
    {
        if (isDebug)
        {
            HKDebug.LogMagenta(_str, "关卡编辑器");
        }
    }

    public static void Error(string _str)
    {
        HKDebug.Error(_str, "关卡编辑器");
    }
}
