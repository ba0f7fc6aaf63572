/*
 * Runs the ShiLian stage scene. Entering loads the stage, pauses it and registers GuanqiaCallBack,
 * and the trap ids reported to that callback drive the rest. Id 16 registers spawn and lane
 * positions from named traps, spawns mercenaries and shenfu, and asks HKShiLianManager for
 * monsters. AddMonster spawns each wave around one birth point, and each monster's death refreshes
 * the progress window. When shenfu dies, BossBirth pauses play and loads trap 8; after the last
 * wave, BattleAward counts down to sendBattleAward. Most state is static and shared with
 * HKShiLianManager, so later steps assume shenfu and the cached objects are already set.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HKScene_ShiLianZhiDi : HKSceneStateBaseModel
{
	/// <summary>
	/// Created by AddShenfu; each monster from CreateMonster is kept in its Children list, and its
	/// death action runs BossBirth.
	/// </summary>
	public static HKSpriteMonsterL shenfu;

	/// <summary>
	/// These three are set by GetBoss from HKGearConfig gearId 1, 2 and 3; being static, a value
	/// from an earlier visit stays if that gear is not found again.
	/// </summary>
	public static GameObject shenfuGameObject;
	private static GameObject bing_AnimeGameObject;
	private static GameObject bossGameObject;


	/// <summary>
	/// 实例化的modelId
	/// </summary>
	public static int instanceModelId = 1;

	/// <summary>
	/// Cleared in GuanqiaTrap and filled by AddMercen; BossBirth idles every entry.
	/// </summary>
	public static List<HKMercenL> mercenList = new List<HKMercenL>();


	/// <summary>
	/// Cached by ResetForEnterScene; while it is null, CreateMonster skips the radar broadcast for
	/// new monsters.
	/// </summary>
	private static HKUIZoneGuideWindow zoneGuideWindow;

	/// <summary>
	/// Bar created over shenfu in FirstEnterSenece; BossBirth hides it, so it relies on
	/// FirstEnterSenece having run.
	/// </summary>
	private static HKSpriteProgressUI xuetiao;

	public GameObject cameraPoint;

	public override void EnterScene(string _nextName = null, System.Action _loadEndEvent = null)
	{
		base.EnterScene(_nextName, _loadEndEvent);
		HKSingletonMonoBehaviour<HKLoadSpriteManager>.GetInstance().LoadSpriteByFullPath("HKUI/Prefab/UI Root (3D)");

		// 刷新关卡地图相关数据
		HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().LordGuanQia(HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().guanQiaId);

		// If the stage failed to load, this returns before the trap callback is registered and
		// without invoking _loadEndEvent.
		if (HKGuanQiaPlay.Instance == null || HKGuanQiaPlay.Instance.data == null)
		{
			HKDebug.Error($"关卡没初始化.");
			return;
		}

		//相机平滑跟随
		HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().AddMainCitySmoothFollow();

		HKAudio.PlayMusic("Sound_BGM_07");

        //开启战斗ui
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenRoot(HKUIDefine.RootType.GuanQiaUI, true);
        HKUIXiHun.isWork = true;

        HKUIBlackWindow.SetBlackWindow(0.5f, true,false);
		// The hero is placed at a fixed start with its mesh hidden; ExitScene calls ResumeHuman on
		// it.
		HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.localPosition = new Vector3(26, 0.1f, -3);
		HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ShowOrHideByMeshRender(false);

		HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().transform.position = new Vector3(-1, 7, -8);

		HKHeroInfoWindow heroInfoWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKHeroInfoWindow>(HKUIDefine.WindowType.MainHeroInfo, true);

		if (heroInfoWindow.IsOpen)
			heroInfoWindow.ResetTime();

        //陷阱回调
        HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().RegistTrapCallback("GuanqiaCallBack", (i) => { GuanqiaCallBack(i); });

        // Play stays paused until the id 16 branch of GuanqiaCallBack switches to Procing.
        HKGuanQiaPlay.Instance.ToState(GuanQiaState.Paurse);

		//开启陷阱
		vp_Timer.In(0.5f, () =>
		{
			HKGuanQiaPlay.LordTrap(16);
		});

		if (_loadEndEvent != null)
		{
			_loadEndEvent();
		}
	}


	/// <summary>
	/// Called at the end of GuanqiaTrap, after spawn positions exist. GetBoss and AddShenfu must
	/// come before the health bar and the progress window because both use shenfu.
	/// HKUIXiHun.isWork, set true in EnterScene, is turned off here.
	/// </summary>
	private void FirstEnterSenece()
	{
		ResetForEnterScene();
		GetBoss();
		AddShenfu();

		HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().RequestAddMonster();
		HKDroper.isAutoPick = true;
		HKUIXiHun.isWork = false;

		xuetiao = HKSpriteProgressUI.AddSpriteUI(shenfu, new Vector3(0, 5.5f, 0));

		HKShiLianProgressWindow shiLianProgressWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKShiLianProgressWindow>(HKUIDefine.WindowType.ShiLianProgressWindow, false);

		// Ranking, exp, mercenary and HP setup run only if OpenWindow returned an open window.
		if (shiLianProgressWindow != null && shiLianProgressWindow.IsOpen)
		{
			HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().ChangeRankingWinBtn(true);
			shiLianProgressWindow.ChangeEXP();
			shiLianProgressWindow.SetMercenListData();

			//无尽模式神符 
			shiLianProgressWindow.SetHP(shenfu);
		}

		HKGuanQiaPlay.Instance.ToState(GuanQiaState.Procing);
	}

	/// <summary>
	/// Registers positions with HKShiLianManager: the first 3 MonsterBirthPost and MercenBirthPost
	/// traps by id, then the first 4 of MonsterMoveToPost_0, _1 and _2 as lanes 0, 1 and 2; extra
	/// traps are ignored. Mercenaries spawn once their birth positions exist, and FirstEnterSenece
	/// runs last.
	/// </summary>
	private void GuanqiaTrap()
	{

		List<HKTrapItem> trapList = HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().GetTrap("MonsterBirthPost");
		HKTrapItem tempTrapItem;

		for (int i = 0, imax = trapList.Count; i < imax; i++)
		{
			if (i < 3)
			{
				tempTrapItem = trapList[i];
				HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().AddMonsterPostion(tempTrapItem.id, tempTrapItem.transform.position);
			}
		}



		// Cleared so mercenaries from an earlier entry do not stay in the list.
		mercenList.Clear();
		trapList = HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().GetTrap("MercenBirthPost");
		for (int i = 0, imax = trapList.Count; i < imax; i++)
		{
			if (i < 3)
			{
				tempTrapItem = trapList[i];
				HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().AddMercenBirthPostion(tempTrapItem.id, tempTrapItem.transform.position);
			}
		}
		AddMercen();

		trapList = HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().GetTrap("MonsterMoveToPost_0");
		for (int i = 0, imax = trapList.Count; i < imax; i++)
		{
			if (i < 4)
			{
				tempTrapItem = trapList[i];
				HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().AddMonsterMoveToPostion(0, tempTrapItem.transform.position);
			}
		}

		trapList = HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().GetTrap("MonsterMoveToPost_1");
		for (int i = 0, imax = trapList.Count; i < imax; i++)
		{
			if (i < 4)
			{
				tempTrapItem = trapList[i];
				HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().AddMonsterMoveToPostion(1, tempTrapItem.transform.position);
			}
		}


		trapList = HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().GetTrap("MonsterMoveToPost_2");
		for (int i = 0, imax = trapList.Count; i < imax; i++)
		{
			if (i < 4)
			{
				tempTrapItem = trapList[i];
				HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().AddMonsterMoveToPostion(2, tempTrapItem.transform.position);
			}
		}
		FirstEnterSenece();
	}

	// 关卡回调
	private void GuanqiaCallBack(int id)
	{
		// 英雄到达神符
		if (id == 8)
		{
            //神符死亡移除
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ShiLianProgressWindow, true);
            // These windows are banned before ShenfuDead runs two seconds later.
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.JoyPanel);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.BianShenControlWindow);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.FightButton);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.TaskProgressWindow);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.MainHeroInfo);

            vp_Timer.In(2f, () =>
			{
				ShenfuDead();
			});
		}
		else if (id == 9)
		{
			// Id 9 starts BossBrith, which is separate from BossBirth, the setup run on shenfu's
			// death.
			vp_Timer.In(1f, () =>
			{
				BossBrith();
			});
		}
		//出生的陷阱
		else if (id == 16)
		{
			// Procing is set before anything spawns; the two windows open only after
			// FirstEnterSenece has finished.
			HKGuanQiaPlay.Instance.ToState(GuanQiaState.Procing);
			GuanqiaTrap();
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainHeroInfo, false);
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ShiLianFightButton, false);
		}
		//英雄死亡
		else if (id == 17)
		{
			HeroDead();
		}
	}

	/// <summary>
	/// Spawns one friendly mercenary per nonzero entry of m_shilianIndexDic: the value is the
	/// mercenary id and the key picks the birth slot, so key 1 uses mercenBirthPostion[0]. Keys
	/// must stay within the registered birth positions.
	/// </summary>
	private void AddMercen()
	{
		Vector3 mercenBirthPos;
		foreach (var item in HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_shilianIndexDic)
		{
			if (item.Value == 0)
				continue;

			HKMercenBaseData newData = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetMercenBaseDataById(HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_shilianIndexDic[item.Key]);

			if (newData != null)
			{
				mercenBirthPos = HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().mercenBirthPostion[item.Key - 1];

				HKMercenL mercen = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMercenEnterMap(newData, mercenBirthPos, Vector3.zero, newData, HKSpriteDefine.HKSpritePower.Friendly);
				if (mercen == null)
				{
					HKDebug.Error($" 佣兵添加错误");
					return;
				}
				mercen.MoveEffect();

				mercenList.Add(mercen);
				// The new behavior is entered, its target and sub nodes cleared, and only
				// HKAi_Mercen_ShiLian is added with the birth position.
				mercen.Behavior = new HKAi_Behavior(mercen);
				//移动ai(到达指定巡逻点)
				mercen.Behavior.Enter();
				mercen.Behavior.targetSpriteL = null;
				mercen.Behavior.RemoveAllSubNodes();
				mercen.Behavior.AddSubNode(new HKAi_Mercen_ShiLian(mercen, mercenBirthPos));
				mercen.AddDisableAction(HKSpriteStateDisableActionDefine.Banlock);
            }
		}

	}



	//跳过战斗显示

	public static void ShowSkip()
	{
		// The skip button is released and SkillDead runs at once; the fight log opens half a
		// second later.
		HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().ReleaseSkipBtn();
		//让怪全部死亡
		HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().SkillDead();
		vp_Timer.In(0.5f, () =>
		{
			HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().ShowFightLog(true);
		});
	}

	/// <summary>
	/// 查找场景中的神符、boss和冰柱对象
	/// </summary>
	private static void GetBoss()
	{
		HKGearConfig[] gearConfigs = Object.FindObjectsOfType<HKGearConfig>();
		foreach (HKGearConfig gearConfig in gearConfigs)
		{
			if (gearConfig.gearId == 1)
			{
				shenfuGameObject = gearConfig.gameObject;
			}
			else if (gearConfig.gearId == 2)
			{
				bossGameObject = gearConfig.gameObject;
				Animator bossAnimator = bossGameObject.GetComponent<Animator>();
				// Speed 0 freezes the boss animator until BossBrith sets it back to 1 and plays
				// it.
				bossAnimator.speed = 0;
			}
			else if (gearConfig.gearId == 3)
			{
				bing_AnimeGameObject = gearConfig.gameObject;
			}
		}

		if (shenfuGameObject == null)
		{
			HKDebug.Error("找不到神符对象");
		}
		if (bossGameObject == null)
		{
			HKDebug.Error("找不到boss对象");
		}
		if (bing_AnimeGameObject == null)
		{
			HKDebug.Error("找不到冰柱对象");
		}
	}

	/// <summary>
	/// Shared countdown state for ShowGradeCountDown; SendBattleAward resets it to 10.
	/// </summary>
	private static int CountDownTime = 10;

	/// <summary>
	/// 击杀神符
	/// </summary>
	public static void BattleAward()
	{
		//已通关
		if (HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().GetTypeByMonsterNum() == 2) return;

		// The award path starts only once round reaches HKGameParam.shilian_monster_group; earlier
		// rounds do nothing here. The exp label is hidden, and SendBattleAward follows one second
		// after the message.
		if (HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().round >= HKGameParam.shilian_monster_group)
		{
			HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().ChangeWinForRanking(false);
			ChangeShilianProgress(false);

            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("已通关无尽模式", true);
            vp_Timer.In(1f, () =>
            {
                SendBattleAward();
            });
        }
	}

	/// <summary>
	/// Pauses play and stores PassTime in tempPassTime, as BossBirth does, then closes and bans
	/// PauseWindow before starting the countdown.
	/// </summary>
	static void SendBattleAward()
		{
			HKGuanQiaPlay.Instance.ToState(GuanQiaState.Paurse);
			HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().tempPassTime = HKGuanQiaPlay.Instance.data.PassTime;
			HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().ChangeWinForRanking(false);
			HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().ChangeRankingWinBtn(false);
			//关闭ui

			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.PauseWindow, true);
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.PauseWindow);
			CountDownTime = 10;
			ShowGradeCountDown();
		}

		/// <summary>
		/// Each call schedules one tick: after a second it shows the remaining seconds, decrements
		/// and recurses. Starting from 10, messages read 10 down to 1, and the call that finds 0
		/// runs ExecuteTongGuan about ten seconds after the start. The check inside the timer drops
		/// a tick if CountDownTime fell below 1 meanwhile.
		/// </summary>
		static void ShowGradeCountDown()
		{
			if (CountDownTime < 0)
			{
				return;
			}
			if (CountDownTime == 0)
			{
				ExecuteTongGuan();
				return;
			}
			vp_Timer.In(1f, () =>
			{
				if (CountDownTime < 1)
				{
					return;
				}

				if (HKGuanQiaPlay.Instance.data != null)
				{
					// The message needs stage data, but the countdown goes on without it.
					HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("还有[77e8ef]{0}[-]秒进入结算", CountDownTime), true);
				}
				CountDownTime--;
				ShowGradeCountDown();
			});
		}
		/// <summary>
		/// Also reached directly from HeroDead, without the countdown; it sends sendBattleAward
		/// with 0.
		/// </summary>
		public static void ExecuteTongGuan()
		{

			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.BianShenControlWindow, true);
			HKRequestManager.getInstance().sendBattleAward(0);

		}

	//神符死亡
	static void ShenfuDead()
	{

		// Works on shenfuGameObject from GetBoss, not the shenfu sprite: it plays "play", hides
		// the FX_Idle child, plays a sound and three effects bound to that object.
		Animator animator = shenfuGameObject.GetComponent<Animator>();
		animator.Play("play");

		GameObject fxIdle = shenfuGameObject.transform.Find("FX_Idle").gameObject;
		if (fxIdle != null)
		{
			fxIdle.SetActive(false);
		}

		HKAudio.Play("Sound_at_SceneItem_1042");

		//特效
		HKEffectDataBase fxData;
		fxData = new HKEffectDataBase
		{
			path = "FX/EVN/COM/FX_Obj_Com_Breakstone",
			IsRelativelyCoordinate = true,
			relativelybindLocalAngle = true,
		};

		HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(fxData, shenfuGameObject);

		fxData = new HKEffectDataBase
		{
			path = "FX/EVN/COM/FX_Evn_PVE01_Building_Shenfu_Boom",
			IsRelativelyCoordinate = true,
			relativelybindLocalAngle = true,
		};

		HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(fxData, shenfuGameObject);

		fxData = new HKEffectDataBase
		{
			path = "FX/EVN/COM/FX_Evn_PVE01_Building_Shenfu_Fengyin_End",
			IsRelativelyCoordinate = true,
			relativelybindLocalAngle = true,
		};

		HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(fxData, shenfuGameObject);
	}

	/// <summary>
	/// BOSS出生
	/// </summary>
	static void BossBrith()
	{
		// The boss effect and animation start at once; one second later the sound and the
		// bing_Anime animation play, and the CH_M055 texture swap follows two seconds after that,
		// three seconds after the call.
		HKEffectDataBase fxData;
		fxData = new HKEffectDataBase
		{
			path = "FX/CH/CH_M055/FX_CH_M055_Skill_Guangsu",
			IsRelativelyCoordinate = true,
			relativelybindLocalAngle = true,
		};

		HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(fxData, bossGameObject);


		Animator animator = bossGameObject.GetComponent<Animator>();
		animator.speed = 1;
		animator.Play("play");

		vp_Timer.In(1f, () =>
		{

			HKAudio.Play("Sound_at_ShiLian_Dragon");

			Animator _animator = bing_AnimeGameObject.GetComponent<Animator>();
			_animator.Play("play");

			vp_Timer.In(2, () =>
			{
				SkinnedMeshRenderer AnimgSkinneRenderer = bossGameObject.transform.FindChild("CH_M055").GetComponent<SkinnedMeshRenderer>();

				// Assigning through material, not sharedMaterial, gives this renderer its own
				// material instance.
				AnimgSkinneRenderer.material.mainTexture = Resources.Load("HKSpriteTexture/CH_M055_D") as Texture;

			});
		});
	}

	/// <summary>
	/// 神符出生
	/// </summary>
	private static void AddShenfu()
	{

		// shenfu is set Friendly, and its behavior is left with no sub nodes; the only thing it
		// adds is the death action.
		HKMonsterData data = HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().GetMonsterDataById(10000);
		shenfu = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMonsterEnterMap(data, new Vector3(0, 0.2f, 0), Vector3.zero, -1, true);
		shenfu.IsHitAfter = false;
		shenfu.power = HKSpriteDefine.HKSpritePower.Friendly;

		//创建神符对象
		shenfu.Behavior = new HKAi_Behavior(shenfu);
		shenfu.Behavior.RemoveAllSubNodes();
		shenfu.Behavior.DeadActions.Add(() =>
		{
			BossBirth();
		});
	}



	/// <summary>
	/// 进入场景刷新
	/// </summary>
	private static void ResetForEnterScene()
	{
		// zoneGuideWindow changes only when the window exists; otherwise the earlier value stays.
		GameObject zoneGuindeGo = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.ZoneGuideWindow, false);
		if (zoneGuindeGo != null)
		{
			zoneGuideWindow = zoneGuindeGo.GetComponent<HKUIZoneGuideWindow>();
		}
	}

	/// <summary>
	/// 添加怪物
	/// </summary>
	/// 
	public static void AddMonster(Dictionary<int, int> addDic)
	{
		// Spawns one wave. The counts are summed to get that many positions, sorted nearest to
		// shenfu first, so the first entries of addDic take the closest spots. birthIndex from
		// GetBirthPostion also picks the lane of move-to points; with 4 lane points and 6
		// monsters, targets cycle 0, 1, 2, 3, 0, 1 across all entries.
		HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().ResetMonsterNum();
		int currTempRound = HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().round;
		int totalNum = 0;
		foreach (var item in addDic)
		{
			totalNum += item.Value;
		}
		int birthIndex;
		Vector3 _newVector = HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().GetBirthPostion(out birthIndex);
		List<Vector3> birthPostion = GetPosInRange(_newVector, totalNum);
		int currLevel = HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().GetMonsterCurrLevel();
		int addIndex = 0;
		int monsterMoveToPostionIndex = 0;
		List<Vector3> tempmonsterMoveToPostion = HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().monsterMoveToPostion[birthIndex];
		//第一波是精英怪
		bool isFirst = false;
		Table_ShilianMonsterUpModel _tempUpModel = null;
		//刷新怪物
		foreach (var item in addDic)
		{
			_tempUpModel = HKSingletonMonoBehaviour<HKShiLianMonsterUpManager>.GetInstance().GetShiLianMonsterById(item.Key);

			if (!isFirst)
			{
				if (_tempUpModel.type == 5 || _tempUpModel.type == 6)
				{
					isFirst = true;
					HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().TimingClear();
				}
			}

			for (int i = 0, imax = item.Value; i < imax; i++)
			{
				// Positions below height 1 are raised to 1; points padded by GetPostion always
				// have height 0, so they are always raised.
				if (birthPostion[addIndex].y < 1)
				{
					birthPostion[addIndex] = new Vector3(birthPostion[addIndex].x, 1, birthPostion[addIndex].z);
				}

				// addIndex runs across all entries, so each monster gets its own position from the
				// sorted list.
				CreateMonster(_tempUpModel, birthPostion[addIndex], currLevel, i, imax, tempmonsterMoveToPostion[monsterMoveToPostionIndex], currTempRound);
				HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().addNum++;
				addIndex++;
				if (monsterMoveToPostionIndex < tempmonsterMoveToPostion.Count - 1)
				{
					monsterMoveToPostionIndex++;
				}
				else
				{
					monsterMoveToPostionIndex = 0;
				}
			}
		}


		//佣兵出去到达安全点

		HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().MercenMove();


		// The window refreshes with sendMess true right after scheduling, before the delayed
		// monsters appear.
		SetProgressWindow(true);
	}

	/// <summary>
	/// Scales one HKMonsterData for currLevel, shared by every monster of this entry, and spawns
	/// monster i after i steps of delay: 0.1 s steps when the entry has more than 3, else 0.15 s.
	/// So the fifth of 5 appears at 0.4 s and the third of 3 at 0.3 s. Elite types 5 and 6 walk to
	/// their lane point; the others target shenfu.
	/// </summary>
	private static void CreateMonster(Table_ShilianMonsterUpModel upModel, Vector3 v, int currLevel, int i, int imax, Vector3 _monsterMoveToPostion, int addRound)
	{
		HKMonsterData mlData = HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().GetMonsterDataById(upModel.monster_id);

		HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().SpriteDataDynamicCount(currLevel, ref mlData);

		float _delayTime;
		_delayTime = imax > 3 ? 0.1f : 0.15f;

		//延时刷新怪物
		vp_Timer.In(_delayTime * i, () =>
		{
			// A spawn is dropped once a nonzero skipRound has reached the round it was scheduled
			// in: with addRound 4, skipRound 4 spawns nothing, and skipRound 3 still spawns.
			if (HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().skipRound != 0)
			{
				if (HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().skipRound >= addRound)
				{
					return;
				}
			}

			HKSpriteMonsterL ml = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMonsterEnterMap(mlData, v, Vector3.zero, -1, true);


			ml.Behavior = new HKAi_Behavior(ml);
			ml.Behavior.Enter();
			ml.Behavior.RemoveAllSubNodes();
			//精英怪
			if (upModel.type == 5 || upModel.type == 6)
			{
				ml.Behavior.AddSubNode(new HKAi_Monster_M022(ml));
				ml.Behavior.AddSubNode(new HKAi_MoveToPos(ml, _monsterMoveToPostion));
			}
			else
			{

				ml.Behavior.targetSpriteL = shenfu;
				ml.Behavior.AddSubNode(new HKAi_Monster_ShiLian(ml));

			}
			// The death action keeps shenfu.Children and deadNum in step, so SetProgressWindow can
			// detect a cleared wave.
			ml.Behavior.DeadActions.Add(() =>
			{
				//设置进度条
				shenfu.Children.Remove(ml);
				HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().deadNum++;
				SetProgressWindow();
			});
			if (zoneGuideWindow != null)
			{
				object[] args = new object[2];
				args[0] = ml;
				args[1] = HKUIZoneGuideWindow.RadarArrowType.Monster;
				HKEventSystem.getInstance().broadcastEvent(1126, args);
			}

			// Listing the monster under shenfu lets BossBirth idle every live monster.
			shenfu.Children.Add(ml);
		});
	}

	/// <summary>
	/// 获取出生点坐标
	/// </summary>
	/// <param name="listPos">返回list</param>
	/// <param name="v">基准点</param>
	/// <param name="birthNum">出生数量</param>
	/// <returns></returns>
	private static List<Vector3> GetPostion(List<Vector3> listPos, Vector3 v, int birthNum)
	{
		// Grows listPos with random points offset -2 to 3 from v in x and z at height 0 until it
		// holds birthNum + 1 points; if it already holds more than birthNum, nothing is added.
		for (int i = 0, imax = (birthNum - listPos.Count + 1); i < imax; i++)
		{
			listPos.Add(new Vector3(v.x + Random.Range(-2.0f, 3.0f), 0.0f, v.z + Random.Range(-2.0f, 3.0f)));
		}
		return listPos;
	}
	/// <summary>
	/// 目前范围4*5  最多5个，超出右浮动
	/// </summary>
	/// <param name="_newVector">出生的中心顶点</param>
	/// <param name="_birthNum">出生数量</param>
	/// <returns></returns>
	private static List<Vector3> GetPosInRange(Vector3 _newVector, int _birthNum)
	{
		// HKFindTools is asked for _birthNum points around the center. A short list is padded by
		// GetPostion, then every point is sorted by distance to shenfu, which must already exist.
		List<Vector3> _listPos = HKFindTools.GetPosInRange(_newVector, 7f, 0.8f, _birthNum);

		//计算周围的点，是否长度足够
		if (_birthNum != _listPos.Count)
		{
			_listPos = GetPostion(_listPos, _newVector, _birthNum);
		}

		//距离神符位置正序排列
		return _listPos.OrderBy(l => Vector3.Distance(shenfu.transform.position, l)).ToList();
	}

	/// <summary>
	/// Boss出生前的设置
	/// </summary>
	public static void BossBirth()
	{
		// The bossBirth flag makes this run once. It pauses play, records PassTime, turns monster
		// AI off globally, idles each child of shenfu and each mercenary, disabling its HKMercenL
		// component, then loads trap 8.
		if (HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().bossBirth) return;

		HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().bossBirth = true;

		HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().ChangeWinForRanking(false);

		xuetiao.gameObject.SetActive(false);

		HKGuanQiaPlay.Instance.ToState(GuanQiaState.Paurse);
		HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().tempPassTime = HKGuanQiaPlay.Instance.data.PassTime;
		HKAi_Behavior.MonsterAi = false;
		int imax = shenfu.Children.Count;
		HKSpriteL cs;
		for (int i = 0; i < imax; i++)
		{
			cs = shenfu.Children[i];
			cs.Idle();
		}

		foreach (var item in mercenList)
		{
			item.GetComponent<HKMercenL>().enabled = false;
			item.Idle();
		}

		HKGuanQiaPlay.LordTrap(8);
	}

	public static void ShenfuDeadCloseWin()
	{
	}


	static void HeroDead()
	{
		ExecuteTongGuan();
	}

	/// <summary>
	/// Only touches label_CurrExp while the window is open.
	/// </summary>
	private static void ChangeShilianProgress(bool active)
	{
		HKShiLianProgressWindow shiLianProgressWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKShiLianProgressWindow>(HKUIDefine.WindowType.ShiLianProgressWindow);

		if (shiLianProgressWindow != null && shiLianProgressWindow.IsOpen)
		{
			shiLianProgressWindow.label_CurrExp.gameObject.SetActive(active);
		}
	}

	/// <summary>
	/// Turns off isAutoPick, which FirstEnterSenece enabled, and calls ResumeHuman on the hero
	/// before the base exit.
	/// </summary>
	public override void ExitScene()
	{
		HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().StopAudio();

		HKDroper.isAutoPick = false;
		HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ResumeHuman();

		base.ExitScene();
	}

	public static void SetProgressWindow(bool sendMess = false)
	{
		// The window refreshes only if it is open; the wave check below runs either way.
		HKShiLianProgressWindow shiLianProgressWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKShiLianProgressWindow>(HKUIDefine.WindowType.ShiLianProgressWindow);

		if (shiLianProgressWindow != null && shiLianProgressWindow.IsOpen)
		{
			shiLianProgressWindow.SetData(sendMess);
		}

		// Type 1 marks a cleared wave. Its fight log is shown, the last wave's too: closing it asks
		// for the next wave, or after the last goes through BattleAward.
		if (HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().GetTypeByMonsterNum() == 1)
		{
			if (HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().round <= HKGameParam.shilian_monster_group)
			{
				if (shiLianProgressWindow != null)
				{
					shiLianProgressWindow.ChangeEXP();
				}
				HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().ShowFightLog(false);
			}
		}
	}

	/// <summary>
	/// 当前进度
	/// </summary>
	/// <returns></returns>
	public static int GetRound()
	{
		// Subtracts 1 unless the wave is cleared (type 1): round 3 gives 3 when cleared and 2
		// otherwise.
		return HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().round - (HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().GetTypeByMonsterNum() == 1 ? 0 : 1);
	}

}
