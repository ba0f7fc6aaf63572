/*
 * Loads the game's configuration tables by calling a load method on each data-manager singleton,
 * using one of two schedules depending on the scene. Init runs once. In the scene named
 * FightScene_YU, LoadGameConfigs calls every loader in sequence within that single call. In any
 * other scene, InitModelsData queues the loaders as Action<Action> delegates, and StartMineInvoke
 * runs one per repeating Invoke tick. When the queue is empty, the repeat is cancelled and
 * HKDefaultSceneResCheck.GameDataInitCallBack is called. readyInit and _initEnd are set and fired
 * as soon as Init has scheduled the work, not when the queued tables have finished loading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives the whole startup data load from one component. InitModelsData schedules the queue with
/// InvokeRepeating and CancelInvoke by method name, so the queued path depends on this being a
/// Unity component that keeps receiving updates until the queue is empty.
/// </summary>
public class HKGameDataInit : HKSingletonMonoBehaviour<HKGameDataInit>
{
	//data init flag
	bool readyInit = false;

	List<Action> mConfigsList = new List<Action> ();

	/// <summary>
	/// Pending loaders, each taking a completion callback. InitModelsData fills it in load order
	/// and StartMineInvoke consumes it from the front. An empty list means every entry has been
	/// started, and it is the condition that ends the repeating invoke.
	/// </summary>
	List<Action<Action>> mConfigsListWithArg = new List<Action<Action>> ();

    /// <summary>
    /// Reports that Init has run, not that the tables are loaded. In a non-fight scene, code that
    /// needs the data must wait for GameDataInitCallBack instead of polling this.
    /// </summary>
    public bool IsReadyInit
    {
        get
        {
            return readyInit;
        }
    }

	public HKGameDataInit ()
	{

	}

	/// <summary>
	/// Runs the startup sequence at most once. A second call returns at the guard without invoking
	/// _initEnd, so a late caller must check IsReadyInit instead of waiting for its callback.
	/// _initEnd may be null.
	/// </summary>
	public void Init (Action _initEnd)
	{
		if (readyInit)
		{
			return;
		}

		// Runs before the scene branch on both paths. It currently only writes a log line.
		InitMapData ();
        // 这个判断需要如果是战斗场景才用加载
			if (HKToolsUtil.GetCurrentSceneNameByRuntime() == "FightScene_YU")
			{
				//加载游戏配置到hk中
				LoadGameConfigs();
			}
			else
			{
				// Outside the fight scene this returns as soon as the queue is built, so the steps
				// below run in the same frame before any queued table has loaded.
				InitModelsData();
			}

		InitSpellData ();

		InitOtherFunctionCompent ();

		// Set before the queued loaders run (see readyInit). In the fight-scene path, each loader
		// has at least been called by this point.
		readyInit = true;

		// Logged on both paths once scheduling is done. It does not mean the queued loads have
		// finished.
		HKDebug.Log ("初始化游戏数据....", "g", "HKDEBUG");

		// Called synchronously. In the queued path it therefore runs before StartMineInvoke has
		// started the first loader.
		if (_initEnd != null)
			_initEnd ();
	}

	/// <summary>
	/// Only calls GetInstance on HKMsgTipsTools and discards the result, so its whole effect is
	/// whatever that lookup does on first access.
	/// </summary>
	void InitOtherFunctionCompent ()
	{
		HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance ();
	}

	/// <summary>
	/// Touches no map data. Its only effect is the log line, written before the scene branch.
	/// </summary>
	void InitMapData ()
	{
		HKDebug.Log ("地图数据初始化完成", "g", "HKDEBUG");
	}

    /// <summary>
    /// Builds the loader queue and starts draining it. Each Add binds a method group to an
    /// instance, so GetInstance runs for every manager right here, while the load itself runs
    /// later, in list order. List order is the only ordering between loaders. Clearing first makes
    /// a rebuilt queue start from the first entry. A table added here is not loaded in the fight
    /// scene unless it is also called in LoadGameConfigs.
    /// </summary>
    public void InitModelsData()
    {
        mConfigsListWithArg.Clear();

        // HKSpellDataManager and HKSpellPassiveDataManager, further down, both expose a method
        // named LoadAllSpellData. They are separate managers and separate queue entries.
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().LoadAllSpellData);


        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().LoadAllMonsterData);

        //手动追加我的数据类
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKSpriteLocalDataManager>.GetInstance().LoadSpriteLocalData);

        //怪物形态信息
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().LoadAllTurnedData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKInstanceConfigManager>.GetInstance().LoadAllData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKBulletDataManager>.GetInstance().LoadAllBulletData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKBuffDataManager>.GetInstance().LoadAllBuffData);

        //主角属性物品数据
        //加载本地精灵的物品信息

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().LoadAllItemData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKItemStrengthenUpGradeDataManager>.GetInstance().LoadAllData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKItemStrengthenGradeLimitDataManager>.GetInstance().LoadAllData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKItemInlaidStoneGoldManager>.GetInstance().LoadAllData);

        // Static methods with the Action<Action> shape queue the same way as instance loaders.
        // This entry and HKSpriteStateDisableActionDefine.init below need no singleton lookup.
        mConfigsListWithArg.Add(HKSpritePropertyDefine.InitProperty);
        //统一载入本地的技能等级效果数据

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKSkillUpgradeDataManager>.GetInstance().LoadAllSkillUpgradeData);

        //精灵标准信息表
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKSpellLocalDataManager>.GetInstance().LoadAllSpellAllLocalData);

        //精灵技能表
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKSpellPassiveDataManager>.GetInstance().LoadAllSpellData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKAtlasDictionarieDataManager>.GetInstance().LoadAllData);

        //任务相关
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKTaskDataManager>.GetInstance().LoadAllTaskData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKTaskDailyManager>.GetInstance().LoadAllData);

        // 章节根据任务加载
        HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance();

        // This lookup and the HKChapterDataManager lookup just above run immediately rather than
        // being queued. On this path both singletons therefore exist before the queued
        // HKTaskDataManager and HKTaskDailyManager loaders have run. In LoadGameConfigs, those
        // task loaders are called first.
        HKSingletonMonoBehaviour<HKTaskManager>.GetInstance();

        mConfigsListWithArg.Add(HKSpriteStateDisableActionDefine.init);


        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKItemStrengthenPropertyManager>.GetInstance().LoadAllData);


        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKNpcDataManager>.GetInstance().LoadAllData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<RandomHeroNameManager>.GetInstance().loadAllRandomHeroName);


        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKInstancePositionManager>.GetInstance().LoadAllData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKMercenHaloManager>.GetInstance().LoadAllMercenData);

        //佣兵数据添加
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKMercenModelManager>.GetInstance().LoadAllMercenDatas);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKMercenModelUpgradeManager>.GetInstance().LoadAllData);

        //雇佣兵技能添加
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKMercenSpellManager>.GetInstance().LoadAllMercenSpellDatas);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKMercenStarUpgradeManager>.GetInstance().LoadAllData);
        //地牢暗影金矿
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKDungeonModelManager>.GetInstance().LoadAllData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKOccupationLevellManager>.GetInstance().LoadAllData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKShiLianModelManager>.GetInstance().LoadAllData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKShiLianMonsterUpManager>.GetInstance().LoadAllData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKShilianMonsterRandomManager>.GetInstance().LoadAllData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKShilianSkillModelManager>.GetInstance().LoadAllData);
        //密室
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKRoomMonsterUpManager>.GetInstance().LoadAllData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKModuleOpenManager>.GetInstance().LoadAllData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKSigninManager>.GetInstance().LoadAllData);
        //公会
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKGuildUpManager>.GetInstance().LoadAllData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKGuildFuliUpManager>.GetInstance().LoadAllData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKGuildExpGiftManager>.GetInstance().LoadAllData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKGuildLogModelManager>.GetInstance().LoadAllData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKGuildMCDonateModelManager>.GetInstance().LoadAllData);

        //Way
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKAccessWayDataManager>.GetInstance().LoadAllAccessWayData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKAudioLocalDataManager>.GetInstance().LoadAllAudioLocalData);
        //NPC對話框配置
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKPlotDialogManager>.GetInstance().LoadPlotDialogAllModel);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKInstanceModelManager>.GetInstance().LoadAllData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKSceneInfoManager>.GetInstance().LoadSceneInfo);
        //钻石元宝消耗
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKCountDiamondModelManager>.GetInstance().LoadAllData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKGuideModelDataManager>.GetInstance().LoadAllData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<LevelConsumeManager>.GetInstance().LoadAllData);


        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKEquipMagicNumManager>.GetInstance().LoadAllData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKEquipMagicLimitManager>.GetInstance().LoadAllData);
        //任务
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().LoadAllData);

        //工会boss

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKGuildBossConfigManager>.GetInstance().LoadAllData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKGuildBossLevelRewardManager>.GetInstance().LoadAllData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKGuildBossRankRewardManager>.GetInstance().LoadAllData);

        //地牢
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKDungeonTrapModelManager>.GetInstance().LoadAllData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKDungeonMercenOutputModelManager>.GetInstance().LoadAllData);

        //天梯和宝石镶嵌数据

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKLoadderDataManager>.GetInstance().LoadTiantiData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKItemRunneRandomDataManager>.GetInstance().LoadData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKGuideExplainModelDataManager>.GetInstance().LoadAllData);
        //目标
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().LoadData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKInstanceStartDataManager>.GetInstance().LoadData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKChatExpressionManager>.GetInstance().LoadAllData);
        //福利活动数据
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKWelfareDataManager>.GetInstance().LoadData);
        //vip
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKVipDataManager>.GetInstance().LoadAllData);
        //爵位
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKPeerageDataManager>.GetInstance().LoadAllData);
        //套装加载
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKItemSuitDataBaseManager>.GetInstance().LoadAddData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKItemSuitPropertyDataManager>.GetInstance().LoadAddData);
        //称号
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKTitleDataManager>.GetInstance().LoadAllData);
		//装备
		mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKEquipEffectDataManager>.GetInstance().LoadEquipEffectInfo);
        //地牢标记数据
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKDungeonLabelDataManager>.GetInstance().LoadAllData);
        //地牢积分排行榜奖励
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKDungeonScoresRewardManager>.GetInstance().LoadAllData);
        //精灵信息
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKSpriteInfoDataManger>.GetInstance().LoadAllData);
        //强化和镶嵌
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKStrengthenModelDataManager>.GetInstance().LoadData);
        //竞技场
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKJingJiChangDataManager>.GetInstance().LoadAllData);
        //战力环境配置
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKPowerConfigModelDataManager>.GetInstance().LoadAllData);
        //活跃度
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKLiveNessDataManager>.GetInstance().LoadAllData);
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKLiveNessBoxDataManager>.GetInstance().LoadAllData);
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKLiveNessWeekDataManager>.GetInstance().LoadAllData);
        //指南
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKGuideEvaluateDataManager>.GetInstance().LoadAllData);
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKGuideFunctionDataManager>.GetInstance().LoadAllData);
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKGuideFunctionDetailsDataManager>.GetInstance().LoadAllData);
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKGuideRecommendDataManager>.GetInstance().LoadAllData);
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKLSZCBuffOddsDataManager>.GetInstance().LoadAllData);
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKInstanceStarBoxDataManager>.GetInstance().LoadAllData);

        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKModelDescModelManager>.GetInstance().LoadAllData);

        //提示配置
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKTipMsgDataManager>.GetInstance().LoadAllData);
        //时空裂隙
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKSpaceCracksModelManager>.GetInstance().LoadAllData);
        //时空裂隙buff
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKSpaceCracksBuffModelManager>.GetInstance().LoadAllData);
        //佣兵共鸣
        mConfigsListWithArg.Add(HKSingletonMonoBehaviour<HKMercenResonanceManager>.GetInstance().LoadAllData);


        // Time.deltaTime is read once here and used as both the first delay and the repeat
        // interval, so the queue advances at about this frame's length per entry. Example: at 60
        // fps the interval is about 0.0167 s, so about 90 entries plus the final empty tick take
        // about 1.5 s. Unity finds the method by name, so renaming StartMineInvoke silently breaks
        // this line and the CancelInvoke call.
        InvokeRepeating("StartMineInvoke", Time.deltaTime, Time.deltaTime);
    }

    /// <summary>
    /// Performs one tick of the queue. It either runs the front loader and drops it, or, when
    /// nothing is left, stops the repeat and reports completion. The next loader starts on the next
    /// tick whether or not the previous one has called its callback, so loaders are ordered only by
    /// start time.
    /// </summary>
    void StartMineInvoke()
    {
        // The check runs before indexing, so an empty queue never reaches mConfigsListWithArg[0].
        // The tick that finds the list empty adds one extra interval after the last load.
        if (mConfigsListWithArg.Count <= 0)
        {
            // Without this cancel, every later tick would also find the list empty and call
            // GameDataInitCallBack again.
            CancelInvoke("StartMineInvoke");

            // This is the only completion signal of the queued path. LoadGameConfigs does not call
            // it.
            HKSingletonMonoBehaviour<HKDefaultSceneResCheck>.GetInstance().GameDataInitCallBack();

            return;
        }

        // Every entry receives the same callback, which only logs. Nothing in this class waits for
        // it or counts it.
        mConfigsListWithArg[0]((delegate
        {
            HKDebug.Log("Asset 配置文件读取成功!", "g", "HKDEBUG");
        }));

        // Remove searches for the first element equal to the front delegate, which is index 0
        // itself, so exactly the entry just started is dropped.
        mConfigsListWithArg.Remove(mConfigsListWithArg[0]);
    }


    /// <summary>
    /// Coroutine that waits 0.1 s of scaled game time, then sends the same completion signal that
    /// StartMineInvoke sends when the queue empties. With Time.timeScale at 0, it would not resume.
    /// </summary>
    IEnumerator WaitForStrart()
    {
        yield return new WaitForSeconds(0.1f);

        HKSingletonMonoBehaviour<HKDefaultSceneResCheck>.GetInstance().GameDataInitCallBack();
    }

	void LoadTextTips ()
	{
	}


	/// <summary>
	/// Fight-scene path. Each loader is called directly, one after another within Init, so every
	/// load has been started before Init sets readyInit. The callbacks only log or do nothing, and
	/// nothing here calls GameDataInitCallBack.
	/// </summary>
	void LoadGameConfigs ()
	{
		HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance ().LoadAllSpellData (delegate {
			HKDebug.Log ("技能初始化完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance ().LoadAllMonsterData (delegate {
			HKDebug.Log ("精灵数据初始化完成！！！", "g", "HKDEBUG");
		});

		//手动追加我的数据类
		HKSingletonMonoBehaviour<HKSpriteLocalDataManager>.GetInstance ().LoadSpriteLocalData (delegate {
		});
		//怪物形态信息
		HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance ().LoadAllTurnedData (delegate {
		});

		HKSingletonMonoBehaviour<HKInstanceConfigManager>.GetInstance ().LoadAllData (delegate {
			HKDebug.Log ("副本配置数据初始化完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKBulletDataManager>.GetInstance ().LoadAllBulletData (delegate {
			HKDebug.Log ("子弹数据读取完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKBuffDataManager>.GetInstance ().LoadAllBuffData (delegate {
			HKDebug.Log ("读取buff数据完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance ().LoadAllItemData (delegate {
			HKDebug.Log ("物品数据初始化完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKItemStrengthenUpGradeDataManager>.GetInstance ().LoadAllData (delegate {
			HKDebug.Log ("强化经验数据初始化完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKItemStrengthenGradeLimitDataManager>.GetInstance ().LoadAllData (delegate {
			HKDebug.Log ("强化最大等级数据初始化完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKItemInlaidStoneGoldManager>.GetInstance ().LoadAllData (delegate {
			HKDebug.Log ("宝石镶嵌消耗金币数据初始完成", "g", "HKDEBUG");
		});


		// Static call, not a singleton. It takes a completion callback just as the managers do.
		HKSpritePropertyDefine.InitProperty (delegate {
			HKDebug.Log ("属性信息初始化完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKSkillUpgradeDataManager>.GetInstance ().LoadAllSkillUpgradeData (delegate {
			HKDebug.Log ("技能升级表初始化完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKSpellLocalDataManager>.GetInstance ().LoadAllSpellAllLocalData (delegate {
			HKDebug.Log ("技能本地数据更新完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKSpellPassiveDataManager>.GetInstance ().LoadAllSpellData (delegate {
			HKDebug.Log ("被动技能表初始化完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKAtlasDictionarieDataManager>.GetInstance ().LoadAllData (delegate {
			HKDebug.Log ("图集字典信息加载完成", "g", "HKDEBUG");
		});
		HKSingletonMonoBehaviour<HKTaskDataManager>.GetInstance ().LoadAllTaskData (delegate {
			HKDebug.Log ("任务信息加载完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKTaskDailyManager>.GetInstance ().LoadAllData (delegate {
			HKDebug.Log ("日常任务信息加载完成", "g", "HKDEBUG");
		});
		// 注意这两个地方， 不要轻易碰  影响每个场景的初始化
		HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance ();
		// Logged straight after the lookup rather than from a callback, because these two
		// singletons have no loader here to report completion.
		HKDebug.Log ("章节数据", "g", "HKDEBUG");
		HKSingletonMonoBehaviour<HKTaskManager>.GetInstance ();
		HKDebug.Log ("任务管理单例初始化完成", "g", "HKDEBUG");

		HKSpriteStateDisableActionDefine.init (delegate {
			HKDebug.Log ("初始化状态禁止的行为完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKItemStrengthenPropertyManager>.GetInstance ().LoadAllData (delegate {
			HKDebug.Log ("初始化强化等级增加的额外属性完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKNpcDataManager>.GetInstance ().LoadAllData (delegate {
			HKDebug.Log ("初始化主城npc数据完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<RandomHeroNameManager>.GetInstance ().loadAllRandomHeroName (delegate {
			HKDebug.Log ("初始化随机名字数据完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKInstancePositionManager>.GetInstance ().LoadAllData (delegate {
			HKDebug.Log ("据点坐标初始化完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKMercenHaloManager>.GetInstance ().LoadAllMercenData (delegate {
			HKDebug.Log ("佣兵光环加载完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKMercenModelManager>.GetInstance ().LoadAllMercenDatas (delegate {
			HKDebug.Log ("佣兵数据加载完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKMercenModelUpgradeManager>.GetInstance ().LoadAllData (delegate {
			HKDebug.Log ("佣兵升级数据加载完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKMercenSpellManager>.GetInstance ().LoadAllMercenSpellDatas (delegate {
			HKDebug.Log ("雇佣兵技能加载完成", "g", "HKDEBUG");
		});
		HKSingletonMonoBehaviour<HKMercenStarUpgradeManager>.GetInstance ().LoadAllData (delegate {

			HKDebug.Log ("佣兵升星花费精炼石数量数据加载完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKDungeonModelManager>.GetInstance ().LoadAllData (delegate {
			HKDebug.Log ("暗影金矿数据读取完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKOccupationLevellManager>.GetInstance ().LoadAllData (delegate {
			HKDebug.Log ("角色升级列表加载完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKShiLianModelManager>.GetInstance ().LoadAllData (delegate {
			HKDebug.Log ("试炼之地模板表加载完毕", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKShiLianMonsterUpManager>.GetInstance ().LoadAllData (delegate {
			HKDebug.Log ("试炼之地怪物升级表模板表加载完毕", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKShilianSkillModelManager>.GetInstance ().LoadAllData (delegate {
			HKDebug.Log ("试炼之地技能表模板表加载完毕", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKRoomMonsterUpManager>.GetInstance ().LoadAllData (delegate {
			HKDebug.Log ("密室怪物升级表加载成功", "g", "HKDEBUG");
		});


		HKSingletonMonoBehaviour<HKModuleOpenManager>.GetInstance().LoadAllData(delegate {
			HKDebug.Log("物品数据初始化完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKSigninManager>.GetInstance().LoadAllData(delegate {
			HKDebug.Log("签到数据初始化完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKGuildUpManager>.GetInstance().LoadAllData(delegate {
			HKDebug.Log("公会祭坛数据初始化完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKGuildFuliUpManager>.GetInstance().LoadAllData(delegate {
			HKDebug.Log("公会福利等级数据初始化完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKGuildExpGiftManager>.GetInstance().LoadAllData(delegate {
			HKDebug.Log("公会捐献礼包数据初始化完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKGuildLogModelManager>.GetInstance().LoadAllData(delegate {
			HKDebug.Log("公会日志模板数据初始化完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKGuildMCDonateModelManager>.GetInstance().LoadAllData(delegate {
			HKDebug.Log("公会佣兵碎片捐献模板数据初始化完成", "g", "HKDEBUG");
		});


		HKSingletonMonoBehaviour<HKAccessWayDataManager>.GetInstance ().LoadAllAccessWayData (delegate {
			HKDebug.Log ("物品产出数据初始化完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKAudioLocalDataManager>.GetInstance ().LoadAllAudioLocalData (delegate {
			HKDebug.Log ("音效本地配置加载完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKPlotDialogManager>.GetInstance().LoadPlotDialogAllModel(delegate {
			HKDebug.Log ("加载场景NPC", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKInstanceModelManager>.GetInstance().LoadAllData(delegate {
			HKDebug.Log("加载关卡数据完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKSceneInfoManager>.GetInstance ().LoadSceneInfo (delegate {
			HKDebug.Log ("读取场景配置数据完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKCountDiamondModelManager>.GetInstance ().LoadAllData (delegate {
			HKDebug.Log ("读取消耗钻石数量配置数据完成", "g", "HKDEBUG");
		});
		HKSingletonMonoBehaviour<HKGuideModelDataManager>.GetInstance().LoadAllData(delegate {
			HKDebug.Log("新手引导数据配置加载完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<LevelConsumeManager>.GetInstance().LoadAllData(delegate {
			HKDebug.Log("属性升级道具消耗表 加载完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKEquipMagicNumManager>.GetInstance().LoadAllData(delegate {
			HKDebug.Log("魔法属性条数表 加载完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKEquipMagicLimitManager>.GetInstance().LoadAllData(delegate {
			HKDebug.Log("魔法属性上下限表 加载完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().LoadAllData(delegate {
			HKDebug.Log("引导任务数据 加载完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKGuildBossConfigManager>.GetInstance().LoadAllData(delegate {
			HKDebug.Log("帮会boss配置表加载完毕", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKGuildBossLevelRewardManager>.GetInstance().LoadAllData(delegate {
			HKDebug.Log("击杀boss后全公会奖励表加载完毕", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKGuildBossRankRewardManager>.GetInstance().LoadAllData(delegate {
			HKDebug.Log("帮会boss排行奖励", "g", "HKDEBUG");
		});


		HKSingletonMonoBehaviour<HKDungeonTrapModelManager>.GetInstance().LoadAllData(delegate {
			HKDebug.Log("地牢机关数据表加载完毕", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKDungeonMercenOutputModelManager>.GetInstance().LoadAllData(delegate {
			HKDebug.Log("地牢佣兵产出数据表加载完毕", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKGuideExplainModelDataManager>.GetInstance().LoadAllData(delegate {
			HKDebug.Log("游戏指南说明数据表加载完毕", "g", "HKDEBUG");
		});



		// Empty callbacks: these three loaders run with no completion log.
		HKSingletonMonoBehaviour<HKLoadderDataManager>.GetInstance().LoadTiantiData(delegate {
		});

		HKSingletonMonoBehaviour<HKItemRunneRandomDataManager>.GetInstance().LoadData(delegate {
		});

		HKSingletonMonoBehaviour<HKInstanceStartDataManager>.GetInstance().LoadData(delegate {
		});

		HKSingletonMonoBehaviour<HKChatExpressionManager>.GetInstance().LoadAllData(delegate {
			HKDebug.Log("聊天表情数据读取完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKWelfareDataManager>.GetInstance().LoadData(delegate {
			HKDebug.Log("福利活动数据读取完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKVipDataManager>.GetInstance ().LoadAllData(delegate {
			HKDebug.Log("读取 vip 数据成功", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKPeerageDataManager>.GetInstance ().LoadAllData(delegate {
			HKDebug.Log("读取 juewei 数据成功", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKItemSuitDataBaseManager>.GetInstance ().LoadAddData(delegate {
			HKDebug.Log ("读取item_suit完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKItemSuitPropertyDataManager>.GetInstance ().LoadAddData(delegate {
			HKDebug.Log ("读取 item_suit_property 完成", "g", "HKDEBUG");
		});
	
		HKSingletonMonoBehaviour<HKTitleDataManager>.GetInstance ().LoadAllData(delegate {
			HKDebug.Log ("读取 title_name 完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKStrengthenModelDataManager>.GetInstance().LoadData(delegate
		{
			HKDebug.Log("读取强化和镶嵌数据成功", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKDungeonScoresRewardManager>.GetInstance ().LoadAllData(delegate {
			HKDebug.Log("地牢积分排行榜奖励加载完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKPowerConfigModelDataManager>.GetInstance ().LoadAllData(delegate {
			HKDebug.Log("读取战力属性配置数据完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKLiveNessDataManager> .GetInstance().LoadAllData(delegate
		{
			HKDebug.Log("可获取活跃度活动数据加载完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKLiveNessBoxDataManager>.GetInstance().LoadAllData(delegate
		{
			HKDebug.Log("活跃度换取宝箱奖励数据加载完成", "g", "HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKLiveNessWeekDataManager>.GetInstance().LoadAllData(delegate 
		{
			HKDebug.Log("活动开启时间表","g","HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKGuideEvaluateDataManager>.GetInstance().LoadAllData(delegate
		{
			HKDebug.Log("我要变强-评价值区间表","g","HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKGuideFunctionDataManager>.GetInstance().LoadAllData(delegate
		{
			HKDebug.Log("我要变强，左侧菜单选项","g","HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKGuideFunctionDetailsDataManager>.GetInstance().LoadAllData(delegate
		{
			HKDebug.Log("我要变强 选中某个菜单后，右侧显示的子列表数据","g","HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKGuideRecommendDataManager>.GetInstance().LoadAllData(delegate
		{
			HKDebug.Log("我要变强 每个等级推荐值","g","HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().LoadData(delegate
		{
			HKDebug.Log("新手引导步骤数据加载完成","g","HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKLSZCBuffOddsDataManager>.GetInstance().LoadAllData(delegate { 
			HKDebug.Log("猎杀战场buff模板表加载完毕", "g", "HKDEBUG");
		});
		HKSingletonMonoBehaviour<HKSpriteInfoDataManger>.GetInstance().LoadAllData(delegate 
		{
			HKDebug.Log("精灵信息表加载完毕","g","HKDEBUG");
		});

		HKSingletonMonoBehaviour<HKInstanceStarBoxDataManager>.GetInstance().LoadAllData(delegate {
			HKDebug.Log("每个章节据点星星数兑换宝箱奖励","g","HKDEBUG");
		});

	    // The last five calls, starting here, appear in the same order as the last five queue
	    // entries in InitModelsData.
	    HKSingletonMonoBehaviour<HKModelDescModelManager>.GetInstance().LoadAllData(delegate {
	        HKDebug.Log("每个章节据点星星数兑换宝箱奖励", "g", "HKDEBUG");
	    });

        HKSingletonMonoBehaviour<HKTipMsgDataManager>.GetInstance().LoadAllData(delegate {
	        HKDebug.Log("tip_msg加载完成", "g", "HKDEBUG");
	    });

        //时空裂隙
        HKSingletonMonoBehaviour<HKSpaceCracksModelManager>.GetInstance().LoadAllData(delegate {
	        HKDebug.Log("时空裂隙模板加载完成", "g", "HKDEBUG");
	    });
        //时空裂隙Buff
        HKSingletonMonoBehaviour<HKSpaceCracksBuffModelManager>.GetInstance().LoadAllData(delegate {
            HKDebug.Log("时空裂隙Buff模板加载完成", "g", "HKDEBUG");
        });
        //佣兵共鸣
        HKSingletonMonoBehaviour<HKMercenResonanceManager>.GetInstance().LoadAllData(delegate {
            HKDebug.Log("佣兵共鸣模板加载完成", "g", "HKDEBUG");
        });




	}


	/// <summary>
	/// Empty. Init calls it on both paths after the scene branch. Code added here runs before
	/// readyInit is set, but in the queued path it runs before any table has loaded.
	/// </summary>
	void InitSpellData ()
	{
	}
}
