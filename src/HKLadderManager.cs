/*
 * Builds and runs a ladder battle in which each side has a core monster plus mercenaries, robot
 * players or transformed players spawned for that side. InitScene resets the counters, builds both
 * cores from monster template 1372 using the names, levels and doubled HP from
 * HKLadderDataManager's player and rival data, then opens the scene UI and starts its countdown.
 * Each Create* unit method adds one to its side's count on spawn and registers a death action that
 * subtracts one; both paths call CheckCoreState, so a core stays Banlock-ed while its side has
 * units alive. A core's death slows time, reports the result, destroys both cores and stops the
 * AI.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKEmployeeVo
{
    public int attack_order;
    public bool isBest;
    public bool isSelect;
    public EmployeeType type;
    public int position;
    public HKMercenBaseData mercenData;
    public HKTurnedDataBase turnedData;
    public HKSpriteData playerData;
    public string allSkill;
    public int turned_type;
}

public class HKLadderBattleLogVo
{
    public string player1;
    public string player2;
    public int result;
    public int rank;
    // 是否是冠军战力
    public bool isTop3;
    public System.DateTime Date;
}

public class HKLadderVo
{
    public bool isTop;
    public int ranking;
    public HKOtherHeroInfoData heroData;

}

public class HKLadderManager : HKSingletonMonoBehaviour<HKLadderManager>
{
    public bool rivalSkillReady = true;

    /// <summary>
    /// Fixed scene positions: the friendly core sits near x 120 and the rival core near x 26, and
    /// each side's born point lies about 10 units toward the middle (110.34 and 36.37).
    /// </summary>
    public static Vector3 friendlyCorePoint = new Vector3(120.11f, 54, 16.9f);
    public static Vector3 friendBornPoint = new Vector3(110.34f, 51, 16.9f);

    public static Vector3 rivalCorePoint = new Vector3(26.38f, 54, 17.3f);
    public static Vector3 rivalBornPoint = new Vector3(36.37f, 51.21f, 17.3f);

    public int maxEmployeeNum = 2;

    public HKSpriteMonsterL friendlyCore;
    public HKSpriteMonsterL rivalCore;

    /// <summary>
    /// Halo objects that InitScene switches on and that a core's death action switches off.
    /// </summary>
    public List<GameObject> haloList;

    /// <summary>
    /// Live unit count per side; spawns increment it, death actions decrement it, and
    /// CheckCoreState reads it.
    /// </summary>
    public int rivalEmployeeNum = 0;
    public int friendlyEmployeeNum = 0;

    // Ai开关
    public static bool isStart = false;
    // 测试用AI开关
    public static bool isTest = false;
    public static float AFK_time = 0;
    public static bool AFK = false;

    public GameObject cameraPoint;

    HKLadderSceneUIWindow pvpWin;

    //天梯场景初始化
    public void InitScene()
    {
        #region 重置天梯场景的数据
        // Reset so that a replayed battle starts with zero units counted and all halos lit.
        AFK = true;
        friendlyEmployeeNum = 0;
        rivalEmployeeNum = 0;
        rivalSkillReady = true;
        #endregion
        if (haloList != null)
        {
            for (int i = 0; i < haloList.Count; i++)
            {
                haloList[i].SetActive(true);
            }
        }
        //假核心数据
        HKMonsterData data = HKSpriteBaseModelManager.GetInstance().GetMonsterDataById(1372);
        // The friendly core takes the player's name and level, and its HP is truncated to int and
        // doubled; for example, hp_max 5000 gives a core with 10000.
        var playerData = HKLadderDataManager.GetInstance().myData;
				data.m_name_i18n = data.m_name_i18n = playerData.m_name_i18n;
        data.level = playerData.level;
				data.hp_max = (int)playerData.hp_max * 2;
				data.hp = (int)playerData.hp * 2;
        // An empty ai_type list keeps the template's AI types off the core.
        data.ai_type = new List<int>();

        //创建怪物核心
        friendlyCore = CreateCore(data, HKSpriteDefine.HKSpritePower.Friendly, friendlyCorePoint);
				
				//假核心数据
				data = HKSpriteBaseModelManager.GetInstance().GetMonsterDataById(1372);
				var rivalData = HKLadderDataManager.GetInstance().rivalData;
				data.m_name_i18n = data.m_name_i18n = rivalData.m_name_i18n;
				data.level = rivalData.level;
				data.hp_max = (int)rivalData.hp_max * 2;
				data.hp = (int)rivalData.hp * 2;
				data.ai_type = new List<int>();
				
				// Only the rival core copies defence and critical values; the friendly core keeps
				// the template's values.
				data.defence =rivalData.defence;
				data.critical_break =rivalData.critical_break;
				data.critical_break_multiple=rivalData.critical_break_multiple;
				//创建怪物核心
				rivalCore = CreateCore(data, HKSpriteDefine.HKSpritePower.Enemy, rivalCorePoint);

        // The window is opened after both cores exist because it is handed both of them before the
        // countdown starts.
        HKLadderSceneUIWindow win = HKUIManager.GetInstance().OpenWindow<HKLadderSceneUIWindow>(HKUIDefine.WindowType.LadderSceneUIWindow);
        win.setPlayerData(friendlyCore);
        win.setRivalData(rivalCore);
        win.countDownStartFight();
    }

    public void CheckCoreState(HKSpriteDefine.HKSpritePower power)
    {
        switch (power)
        {
            case HKSpriteDefine.HKSpritePower.Friendly:
                if (friendlyEmployeeNum == 0)
                {
                    friendlyCore.RemoveDisableAction(HKSpriteStateDisableActionDefine.Banlock);
                }
                else
                {
                    friendlyCore.AddDisableAction(HKSpriteStateDisableActionDefine.Banlock);
                }
                break;
            case HKSpriteDefine.HKSpritePower.Enemy:
                if (rivalEmployeeNum == 0)
                {
                    rivalCore.RemoveDisableAction(HKSpriteStateDisableActionDefine.Banlock);
                }
                else
                {
                    rivalCore.AddDisableAction(HKSpriteStateDisableActionDefine.Banlock);
                }
                break;
        }
    }

	public HKSpriteMonsterL CreateCore(HKMonsterData coreData, HKSpriteDefine.HKSpritePower power, Vector3 bornPoint)
    {
        var tempCore = HKSpriteManager.GetInstance().AddEmptyMonsterEnterMap(coreData, bornPoint);
        tempCore.gameObject.name = string.Format("{0}的核心", tempCore.Data.m_name_i18n);
        // Cores get fixed resistances of 25 and start with their overhead HP bar hidden, because
        // the scene window shows their HP instead.
        tempCore.Data.local_sprite_resistance.ResistanceHitBack = 25;
        tempCore.Data.local_sprite_resistance.ResistanceDown = 25;
		CharacterController collider = tempCore.GetComponent<CharacterController>();
        tempCore.IsHitAfter = false;

        tempCore.power = power;
        //默认关闭怪物头顶血条
        tempCore.ui.HideXueTiao(true);

		// All sub nodes are removed, so the core runs no AI actions and its behaviour only carries
		// the death actions below.
		tempCore.Behavior = new HKAi_Behavior(tempCore);
        tempCore.Behavior.Enter();
        tempCore.Behavior.RemoveAllSubNodes();
        tempCore.Behavior.DeadActions.Add(() =>
            {
                //炸毁之前禁用光晕
                if (haloList != null)
                {
                    for (int i = 0; i < haloList.Count; i++)
                    {
                        haloList[i].SetActive(false);
                    }
                }

                HKAudio.Play("Sound_SenceFx_StornDown", 1);
                // Branches on the power assigned above, before the behaviour was built.
                switch (tempCore.power)
                {
                    case HKSpriteDefine.HKSpritePower.Friendly:
                        HKLadderSceneUIWindow winFriendly = HKUIManager.GetInstance().GetWindow<HKLadderSceneUIWindow>(HKUIDefine.WindowType.LadderSceneUIWindow);
                        winFriendly.playerHpBar.value = 0;
                        HKGuanQiaPlay.LordTrap(2);

                        // Time is cut to 0.1 and then ramped back toward 1 over the animation,
                        // with each value written to Time.timeScale. When the value reaches
                        // exactly 1, a delayed call of 2 sends the result: 0 when the friendly
                        // core fell, 2 when the rival core fell.
                        Time.timeScale = 0.1f;

                        HKToolsUtil.GetInstance().PlayAnimationFloat(0.1f, 1, 2, (i) =>
                        {
                            Time.timeScale = i;
                            if (i == 1)
                                HKToolsUtil.GetInstance().DelayExecute(2, delegate()
                                {
                                    HKRequestManager.getInstance().SendLadderFightResult(0);
                                });
                        });
                        
                        // Both cores are destroyed right away while the slowdown is still playing.
                        UnLoadCore();
                        break;
                    case HKSpriteDefine.HKSpritePower.Enemy:
                        HKLadderSceneUIWindow winEnemy = HKUIManager.GetInstance().GetWindow<HKLadderSceneUIWindow>(HKUIDefine.WindowType.LadderSceneUIWindow);
                        winEnemy.rivalHpBar.value = 0;
                        HKGuanQiaPlay.LordTrap(3);

                        Time.timeScale = 0.1f;

                        HKToolsUtil.GetInstance().PlayAnimationFloat(0.1f, 1, 2, (i) =>
                        {
                            Time.timeScale = i;
                            if (i == 1)
                                HKToolsUtil.GetInstance().DelayExecute(2, delegate()
                                {
                                    HKRequestManager.getInstance().SendLadderFightResult(2);
                                });
                        });

                        UnLoadCore();
                        break;
                    default:
                        break;
                }
                // Clears both AI switches after either core dies, so no side keeps acting.
                isStart = false;
                HKAi_Behavior.MonsterAi = false;
            });

			// The progress UI is placed at height 57 above the core's x/z with format 3; units use
			// format 2.
			HKSpriteProgressUI ui = HKSpriteProgressUI.AddSpriteUI(tempCore, new Vector3(bornPoint.x, 57, bornPoint.z),false);
            ui.Fomat = 3;


            tempCore.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.被攻击次数).AddEvent(-1, () =>
            {
            });

            // Disables rotation so the core keeps its facing.
            tempCore.AddDisableAction(HKSpriteStateDisableActionDefine.disableRotate);

        return tempCore;
    }

    public HKMercenL CreateMercen(HKMercenBaseData mercenData, HKSpriteDefine.HKSpritePower power, Vector3 bornPoint, Vector3 lookPoint, System.Action deathCallBack)
    {
        HKSpriteManager.GetInstance().Hero.transform.LookAt(bornPoint);
        var tempEmployee = HKSpriteManager.GetInstance().AddMercenEnterMap(mercenData, bornPoint, Vector3.zero, power);
        // Mercenaries get fixed resistances of 25 and their element from the model's element.
        tempEmployee.Data.local_sprite_resistance = new HKSpriteResistance() { ResistanceDown = 25, ResistanceHit = 25, ResistanceHitBack = 25 };
		var templ = HKSpriteDataManager.GetInstance().GetSpriteDataById(tempEmployee.Data.modelId);
        tempEmployee.Data.m_element = mercenData.model.element;

        tempEmployee.ui.Init(tempEmployee);
			HKSpriteUI ui = tempEmployee.ui;
			ui.Fomat = 2;

      tempEmployee.Behavior = new HKAi_Behavior(tempEmployee);
      tempEmployee.Behavior.Enable = true;

      // A 200 attack radius and the HKAi_Monster_TianTi node, given lookPoint, drive the unit's
      // ladder AI.
      tempEmployee.Data.attack_radius = 200;
      tempEmployee.Behavior.Enter();
      tempEmployee.Behavior.RemoveAllSubNodes();
      tempEmployee.Behavior.AddSubNode(new HKAi_Monster_TianTi(tempEmployee, lookPoint));
      // The count update is registered before deathCallBack, so the caller's callback runs after
      // this side's count and core lock are already updated.
      tempEmployee.Behavior.DeadActions.Add(() =>
      {
          switch (power)
          {
              case HKSpriteDefine.HKSpritePower.Friendly:
                  friendlyEmployeeNum--;
                  break;
              case HKSpriteDefine.HKSpritePower.Enemy:
                  rivalEmployeeNum--;
                  break;
              default:
                  break;
          }
          CheckCoreState(power);
      });
      if (deathCallBack != null)
      {
          tempEmployee.Behavior.DeadActions.Add(deathCallBack);
      }

        // The unit turns to face the opposite core when it exists; the count is incremented and
        // CheckCoreState then locks this side's own core.
        switch (power)
        {
            case HKSpriteDefine.HKSpritePower.Friendly:
                if (rivalCore != null)
                {
                    tempEmployee.transform.LookAt(rivalCore.transform);
                }
                friendlyEmployeeNum++;
                break;
            case HKSpriteDefine.HKSpritePower.Enemy:
                if (friendlyCore != null)
                {
                    tempEmployee.transform.LookAt(friendlyCore.transform);
                }
                rivalEmployeeNum++;
                break;
            default:
                break;
        }
        CheckCoreState(power);
        return tempEmployee;

    }

	public HKPlayerL CreatePlayer(HKSpriteData playerData, HKSpriteDefine.HKSpritePower power, Vector3 bornPoint, Vector3 lookPoint, System.Action deathCallBack)
    {
        // Spawns a robot with the given items and skills, then picks the animator controller by
        // occupation.
        HKPlayerL player = HKSpriteManager.GetInstance().AddLadderRobot(playerData, bornPoint, playerData.items, playerData.skill);
        player.power = power;
        var controller = HKAniControllerManager.GetInstance().GetActOrMainCityControllerByOcc(false, player.Data.occupation);
        player.GetComponent<Animator>().runtimeAnimatorController = (RuntimeAnimatorController)controller;

        // When the model has an AttackCollision child, it is moved onto HKAttackLayer.
        var tempEffect = player.transform.FindChild("AttackCollision");
        if (tempEffect != null)
        {
            tempEffect.gameObject.layer = LayerMask.NameToLayer("HKAttackLayer");
        }

        player.Data.local_sprite_resistance = new HKSpriteResistance() { ResistanceDown = 25, ResistanceHit = 25, ResistanceHitBack = 25 };
        // The robot's element is derived from the strongest element of the player data.
        player.Data.m_element = (int)HKSpriteDefine.GetPlayerStatebyElment(playerData.GetMaxElment().type);

		player.ui.Init((HKSpriteL)player);
        player.ui.Fomat = 2;

        // The overhead HP bar is shown unless the global setting hides bars.
        if (!HKCommondSetting.IsHideXueTiao)
        {
            player.ui.HideXueTiao(false);
        }
		
		player.Behavior = new HKAi_Behavior(player);
		player.Behavior.Enable = true;
		
		player.Data.attack_radius = 200;
		player.Behavior.Enter();
		player.Behavior.RemoveAllSubNodes();
		player.Behavior.AddSubNode(new HKAi_Monster_TianTi(player, lookPoint));
		player.Behavior.DeadActions.Add(() =>
        {
            switch (power)
            {
                case HKSpriteDefine.HKSpritePower.Friendly:
                    friendlyEmployeeNum--;
                    break;
                case HKSpriteDefine.HKSpritePower.Enemy:
                    rivalEmployeeNum--;
                    break;
                default:
                    break;
            }
            CheckCoreState(power);
        });
		if (deathCallBack != null)
		{
			player.Behavior.DeadActions.Add(deathCallBack);
		}
        switch (power)
        {
            case HKSpriteDefine.HKSpritePower.Friendly:
                if (rivalCore != null)
                {
                    player.transform.LookAt(rivalCore.transform);
                }
                friendlyEmployeeNum++;
                break;
            case HKSpriteDefine.HKSpritePower.Enemy:
                if (friendlyCore != null)
                {
                    player.transform.LookAt(friendlyCore.transform);
                }
                rivalEmployeeNum++;
                break;
            default:
                break;
        }
        CheckCoreState(power);
        return player;

    }

    public HKPlayerL CreateTurned(HKSpriteData playerData, HKSpriteDefine.HKPlayerState state, HKSpriteDefine.HKSpritePower power, Vector3 bornPoint, Vector3 lookPoint, System.Action deathCallBack)
    {
		// Returns null before any setup when spawning fails, so a failed transform leaves the unit
		// counts and core locks unchanged.
		HKPlayerL player = HKSpriteManager.GetInstance().AddTurnedEnterMap(playerData, state, bornPoint);
        if (player == null)
            return null;
        player.power = power;

        player.Data.local_sprite_resistance = new HKSpriteResistance() { ResistanceDown = 25, ResistanceHit = 25, ResistanceHitBack = 25 };

		player.ui.Init((HKSpriteL)player);
		player.ui.Fomat = 2;

		if(!HKCommondSetting.IsHideXueTiao)
		{
			player.ui.HideXueTiao(false);
		}
		
		player.Behavior = new HKAi_Behavior(player);
		player.Behavior.Enable = true;
		
		player.Data.attack_radius = 200;
		player.Behavior.Enter();
		player.Behavior.RemoveAllSubNodes();
            HKDebug.Log("天梯Test 添加变身:" + player.LocalId);
		player.Behavior.AddSubNode(new HKAi_Monster_TianTi(player, lookPoint));
		// Same count and lock bookkeeping as the mercenary and robot paths, plus a log entry on
		// death.
		player.Behavior.DeadActions.Add(() =>
        {
            switch (power)
            {
                case HKSpriteDefine.HKSpritePower.Friendly:
                    friendlyEmployeeNum--;
                    break;
                case HKSpriteDefine.HKSpritePower.Enemy:
                    rivalEmployeeNum--;
                    break;
                default:
                    break;
            }
            HKDebug.Log("天梯Test 变身死亡:" + player.LocalId);
            CheckCoreState(power);
        });
        if (deathCallBack != null)
        {
            player.Behavior.DeadActions.Add(deathCallBack);
        }
        switch (power)
        {
            case HKSpriteDefine.HKSpritePower.Friendly:
                if (rivalCore != null)
                {
                    player.transform.LookAt(rivalCore.transform);
                }
                friendlyEmployeeNum++;
                break;
            case HKSpriteDefine.HKSpritePower.Enemy:
                if (friendlyCore != null)
                {
                    player.transform.LookAt(friendlyCore.transform);
                }
                rivalEmployeeNum++;
                break;
            default:
                break;
        }
        CheckCoreState(power);
        return player;
    }

    /// <summary>
    /// Called from a core's death action; it destroys each core reference that is set.
    /// </summary>
    public void UnLoadCore()
    {
        if (friendlyCore != null)
        {
            Destroy(friendlyCore);
        }
        if (rivalCore != null)
        {
            Destroy(rivalCore);
        }
    }
}
