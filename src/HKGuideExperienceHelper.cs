/*
 * Runs the scripted opening guide from level load callbacks. GuideExperience subscribes
 * LordQun_Log and LordTrap_Log to HKGuanQiaPlay. Each handler switches on the loaded config ID,
 * and often also on HKGuideManager's m_nextSeq and m_currentSubSeq, to pause or resume monster AI,
 * ban, open or close windows, grant spells and pause or resume the guide. FinishStep completes
 * several of these steps using m_currentMonsterQun, the last group seen by LordQun_Log. Monster AI
 * is one static flag shared by all callers, so pauses and resumes do not nest. Trap 37 ends the
 * sequence by unsubscribing both handlers.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 主线剧情引导
/// </summary>
public class HKGuideExperienceHelper : HKSingletonMonoBehaviour<HKGuideExperienceHelper>
{
    /// <summary>
    /// ID of the most recently loaded monster group, which LordQun_Log sets for every group ID.
    /// FinishStep switches on it. While it is -1, no group has loaded yet and no FinishStep case
    /// matches.
    /// </summary>
    public int m_currentMonsterQun = -1;
    /// <summary>
    /// ID of the most recently loaded trap, which LordTrap_Log sets for every trap ID.
    /// </summary>
    public int m_currentJiguanId = -1;
    public HKGuideExperienceHelper()
    {
    }

    /// <summary>
    /// 因为引导需求所以暂停战斗
    /// </summary>
    public void PauseMonsterAI()
    {
        // Clears the static HKAi_Behavior.MonsterAi flag shared by every caller, so one
        // ResumeMonsterAI from anywhere undoes any number of earlier pauses.
        HKAi_Behavior.MonsterAi = false;
    }

    /// <summary>
    /// 引导结束后战斗继续
    /// </summary>
    public void ResumeMonsterAI()
    {
        HKAi_Behavior.MonsterAi = true;
    }

    /// <summary>
    /// 主线剧情的引导
    /// </summary>
    public void GuideExperience()
    {
        // Each call adds one more subscription to both callbacks. Calling GuideExperience twice
        // without RemoveGuideFunction makes each handler run twice per load.
        HKDebug.Log("Guide_Instance....", "g","HKDEBUG");
        /*注册怪物群事件,引导出生的时候不会明亲和调用方法,所以需要在外界调用*/
        HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().Log_LordQun += LordQun_Log;
        /*出生会调用触发器,所以通过状态机制做一个代码的判定,第一个加载的触发器可能会出现bug*/
        HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().Log_LordTrap += LordTrap_Log;
        // A behaviour object is built for the hero when it has none, because trap 19 below sets
        // Hero.Behavior.Enable and would throw a NullReferenceException on null.
        if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Behavior == null) {
            /*重新赋值 REAI*/
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Behavior = new HKAi_Behavior(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero);
        }

    }

    /// <summary>
    /// 引导结束后从消息的派发链表中移除掉
    /// </summary>
    public void RemoveGuideFunction()
    {
        // Assigning null drops every subscriber of both callbacks, including any added by other
        // classes. Trap 37 instead removes only this helper's two handlers with -=.
        HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().Log_LordQun = null;
        HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().Log_LordTrap = null;
    }

    /// <summary>
    /// 场景中的怪物群加载时候出发该事件
    /// </summary>
    /// <param name="_monsterQunPlay"></param>
    public void LordQun_Log(HKMonsterQunPlay _monsterQunPlay)
    {
        HKDebug.Log("LordQun_Log...." + _monsterQunPlay.Config.ID, "g","HKDEBUG");
        MonsterQunConfig monsterQunConfig = _monsterQunPlay.Config;
        // The ID is recorded before the switch, so FinishStep sees this group even for IDs that
        // have no case here.
        m_currentMonsterQun = monsterQunConfig.ID;
        // The guide position is read once. Cases compare it to sequence and sub-step pairs: group
        // 1 pauses AI only while the guide is at sequence 1, sub-step 3, and FinishStep resumes AI
        // when step id 1, subseq_index 3 completes with group 1 still current.
        int nextSeq = HKGuideManager.GetInstance().m_nextSeq;
        int subSeq = HKGuideManager.GetInstance().m_currentSubSeq;
        //此处是假引导中的数据问题一一对应
        switch (monsterQunConfig.ID)
        {

             // Group 0 always pauses. FinishStep resumes once step 1/1 finishes while 0 is still
             // the current group.
             case 0:
                PauseMonsterAI();
                break;
             case 1:
                if (nextSeq == 1 && subSeq == 3)
                {
                    PauseMonsterAI();
                }
                break;

            case 2:
                break;
            // Group 3 pauses unconditionally. FinishStep resumes AI only after step 1/6 finishes
            // with group 3 current.
            case 3:
                PauseMonsterAI();
                break;
            // Groups 8 and 7 resume AI with no guide check, ending any pause still in force.
            case 8:
                ResumeMonsterAI();
                break;
             case 7:

                ResumeMonsterAI();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 场景中的Trap_Log事件加载时候触发
    /// </summary>
    /// <param name="_trapBase"></param>
    public void LordTrap_Log(HKTrapBase _trapBase)
    {
        HKDebug.Log("LordTrap_Log...." + _trapBase.config.ID, "g", "HKDEBUG");
        TrapConfig trapConfig = _trapBase.config;
        // The ID is recorded before the switch, whatever it is.
        m_currentJiguanId = trapConfig.ID;
        int nextSeq = HKGuideManager.GetInstance().m_nextSeq;
        int subSeq = HKGuideManager.GetInstance().m_currentSubSeq;
        switch (trapConfig.ID)
        {
            // Trap 13 opens the radar arrows with no sequence check. The window from GetWindow is
            // used directly, so the ZoneGuideWindow must already exist.
            case 13:
                //注意这是开雷达箭头指向的地方
                GameObject _arrowsWindow = HKUIManager.GetInstance().GetWindow(HKUIDefine.WindowType.ZoneGuideWindow);
                HKUIZoneGuideWindow _guideWindow = _arrowsWindow.GetComponent<HKUIZoneGuideWindow>();
                _guideWindow.OpenRadarArrows();
                HKDebug.Log("玩家出生对话开始", "g", "HKDEBUG");
                break;
            case 14:
                // This case runs only at sequence 1, sub-step 1. It lifts the hero's EnterInstance
                // action block, registers the joystick manager with the guide manager, sets
                // HKUIXiHun.isWork and pauses monster AI. It then unbans FightButton before
                // opening it, and finally resumes the guide.
                if (nextSeq == 1 && subSeq == 1)
                {
                    HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.RemoveDisableAction(HKSpriteStateDisableActionDefine.EnterInstance);
                    //冒泡屏蔽遥感
                    HKJoystickManager in_instance = HKJoystickManager.GetInstance();
                    HKGuideManager.GetInstance().Register(in_instance, in_instance.gameObject, in_instance.GetType().FullName);
                    HKUIXiHun.isWork = true;
                    PauseMonsterAI();
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.FightButton);
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.FightButton);
                    HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Resume();
                    HKDebug.Log("玩家出生对话结束", "g", "HKDEBUG"); 
                }
                break;
            case 39:
                 if (nextSeq == 1 && subSeq == 2)
                 {
                     //雷达打开
                     if (HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsBan(HKUIDefine.WindowType.JoyPanel))
                     {
                         HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.JoyPanel);
                     }
                     HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel);
                     HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Resume();
                 }
                break;
            case 44:
                // At 1/3 the guide resumes and spell keys 3, 4 and 5 are filled.
                if (nextSeq == 1 && subSeq == 3) {
                    HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Resume();
                    //授予技能格子
                    HKScene_Experience.InstallSpellByKey(3);
                    HKScene_Experience.InstallSpellByKey(4);
                    HKScene_Experience.InstallSpellByKey(5);
                }
                break;
            case 18:
                // At 1/4 this case hides and bans the joystick panel and boss HP bar, pauses
                // monster AI and the guide, and ends any spell the hero is casting.
                if (nextSeq == 1 && subSeq == 4)
                {
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel, true);
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.JoyPanel);
                    //血条
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.BossNameHPWinow, true);
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.BossNameHPWinow);
                    PauseMonsterAI();
                    //对话开始后暂停引导
                    HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Pause();
                    //角色的技能
                    if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.CurrentSpellDataL != null)
                    {
                        // SpellEnd runs while the reference is still held. The reference is then
                        // cleared and the animator is forced to the idle state.
                        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.CurrentSpellDataL.SpellEnd();
                        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.CurrentSpellDataL = null;
                        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKAnimator.Play("idle");
                    }
                }
                break;
            case 19:
                if (nextSeq == 1 && subSeq == 4)
                {
                    // Also at 1/4, trap 19 makes sure the transform items exist. It bans
                    // FightButton and BianShenControlWindow, unbans the boss HP bar, shows the
                    // boss HP and starts the scripted boss spell.
                    AddTurnedDatas();
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.FightButton, true);
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.BianShenControlWindow, true);

                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.FightButton);
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.BianShenControlWindow);

                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.BossNameHPWinow);
                    GameObject _controlWindowObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.BianShenControlWindow);
                    HKUIBianShenControlWindow _controlWindow = _controlWindowObj.GetComponent<HKUIBianShenControlWindow>();
                    // Soul is set before UpdateInfo so that the refreshed control window shows
                    // 100.
                    HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.currentSoul = 100;
                    _controlWindow.UpdateInfo();
                    _controlWindow.CloseEffect();
                    GetMonsterBossHp();
                    //伤血
                    PauseMonsterAI();
                    HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Behavior.Enable = true;
                    // A very large turned_life_time keeps this timer from running down during the
                    // guided fight.
                    HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.turned_life_time = 9999999;
                    // The spell is kept in a field because the timer below and FinishStep (group
                    // 3, step 1/4) both use it. The field is null when no monster with Data.id
                    // 4013 is present.
                    m_spellDataL = PlayBossSpell();
                    // After 2.1 s this calls SpellPauseSwith(true) on the boss spell, restores
                    // FightButton, installs the roll attack and resumes the guide. The field is
                    // read when the timer fires; if it is null, none of this happens, so
                    // FightButton stays banned and the guide stays paused.
                    vp_Timer.In(2.1f, delegate()
                    {
                        if (m_spellDataL != null)
                        {
                            m_spellDataL.SpellPauseSwith(true);
                            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.FightButton);
                            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.FightButton); 
                            HKScene_Experience.InstallRollAttack();
                            HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Resume();
                        }
                    }); 
                }
                break;
                //开眼箭头
            case 47:

                // Trap 47 has no sequence check. The joystick and transform control panels are
                // unbanned and opened, and then the guide resumes.
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.JoyPanel);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel);

                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.BianShenControlWindow);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.BianShenControlWindow);
                HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Resume();
                break;
            case 24:

                // At 2/1 every monster whose runtime type is exactly HKSpriteMonsterL is killed by
                // setting hp to 0 and calling Dead. Subclasses fail the GetType comparison and are
                // left alone.
                if (nextSeq == 2 && subSeq == 1)
                {
                    foreach (HKSpriteMonsterL item in HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().monsters.Values) {
                        if (item.GetType() == typeof(HKSpriteMonsterL)) {
                            item.Data.hp = 0;
                            item.Dead();
                        }
                    }
                }
                break;
            case 25:
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.BossNameHPWinow, true);
                break;
            case 26:
                break;
            case 16:
                // Trap 16 hides and bans the joystick and the fight button. They stay banned until
                // another step unbans them, as trap 47 does for the joystick.
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel, true);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.FightButton, true);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.JoyPanel);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.FightButton);
                break;
            case 31:
                PauseMonsterAI();
                break;
            //核心玩法，清除变身的放的东西
            case 37:
                // Trap 37 ends the guide. Transform items are cleared, ResumeHuman and
                // ResumeSpriteData are called, and both handlers are unsubscribed so later loads
                // no longer reach this helper. The name creation window opens after 0.5 s.
                HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.TurnedData.turnedItems.Clear();
                HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ResumeHuman();
                HKScene_Experience.ResumeSpriteData();
                HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().Log_LordQun -= LordQun_Log;
                HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().Log_LordTrap -= LordTrap_Log;
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.5f,delegate() {
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.CreateNameWindow);
                });
                break;
            case 27:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 完成某个A引导步骤后做的事情
    /// </summary>
    /// <param name="_baseData"></param>
    public void FinishStep(HKGuideBaseModel _baseData){
        // This is keyed on the last loaded monster group, so a finished step has an effect only
        // while its group is still current. For example, step 1/3 resumes AI only when group 1 was
        // the last to load.
        switch (m_currentMonsterQun)
        {

            case 0:
                if (_baseData.id == 1 && _baseData.subseq_index == 1)
                {
                    ResumeMonsterAI();
                }
                break;
            case 1:
                //怪物群五个
                if (_baseData.id == 1 && _baseData.subseq_index == 3)
                {  
                     ResumeMonsterAI();
                }
                break;

            case 2:
                break;
            case 3:
                //谜之声音开始之后开启引导
                if (_baseData.id == 1 && _baseData.subseq_index == 4)
                {
                    // At 1/4 with group 3 current, trap 46 is raised through
                    // HKGuanQiaPlay.LordTrap. The boss spell saved by trap 19 then gets
                    // SpellPauseSwith(false), the counterpart of the timer's true.
                    HKGuanQiaPlay.LordTrap(46);
                    if (m_spellDataL != null)
                    {
                        m_spellDataL.SpellPauseSwith(false);
                    }
                }else if (_baseData.id == 1 && _baseData.subseq_index == 6)
                {
                    // 新手指引-回答fire后,自动战斗
                    HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.hp = 100000000;
                    // At 1/6 the hero's hp is raised to 100000000 before monster AI resumes for
                    // the automatic fight.
                    ResumeMonsterAI();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 电影结束派发
    /// </summary>
    /// <param name="_baseData"></param>
    public void DialogFinish(HKGuideBaseModel _baseData){
    }


    /// <summary>
    /// 获取当前怪物群中boss的血量信息
    /// </summary>
    private void GetMonsterBossHp()
    {
        // The first monster for which isBoss() is true, in dictionary enumeration order, is passed
        // to BossHpChange. If there is no boss, only a log line is written.
        Dictionary<string, HKSpriteMonsterL> _monDic = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().monsters;
        HKSpriteMonsterL _target_boss_hp = null;
        foreach (KeyValuePair<string, HKSpriteMonsterL> item in _monDic)
        {
            //赋值血量
            if (item.Value.isBoss())
            {
                _target_boss_hp = item.Value;

                HKBossNameHpWindow.BossHpChange(_target_boss_hp);
                break;
            }
        }
        if(_target_boss_hp == null){
            HKDebug.Log("场景中不存在BOSS为什么要打开HKBossNameHpWindow","g","HKDEBUG");
        }
    }


     private HKSpellDataL m_spellDataL;
    /// <summary>
    /// 播放boss的技能
    /// </summary>
    /// <returns></returns>
    private HKSpellDataL PlayBossSpell()
    {
        // This picks the first monster with Data.id 4013 and plays spell 5032 on it. It returns
        // null when there is no such monster.
        HKSpriteMonsterL _target_boss = null;
        foreach (HKSpriteMonsterL item in HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().monsters.Values) {
            if (item.Data.id == 4013) {
                _target_boss = item;
                break;
            }
        }
        if (_target_boss != null) {
            return _target_boss.PlaySpell(5032, 0);
        }
        return null;
    }

    private void AddTurnedDatas()
    {
        // An entry is added for each of these six states that the hero lacks. Existing entries,
        // including an existing Light entry, are left unchanged, and IsOpen is set only on a Light
        // item created here.
        List<HKSpriteDefine.HKPlayerState> hkPlayerStates = new List<HKSpriteDefine.HKPlayerState>() 
        {
            HKSpriteDefine.HKPlayerState.Fire,
            HKSpriteDefine.HKPlayerState.Thunder,
            HKSpriteDefine.HKPlayerState.Poison,
            HKSpriteDefine.HKPlayerState.Light,
            HKSpriteDefine.HKPlayerState.Ice,
            HKSpriteDefine.HKPlayerState.Wind,

        };
        for (int i = 0; i < hkPlayerStates.Count; i++)
        {
            HKSpriteDefine.HKPlayerState hk = hkPlayerStates[i];
            Dictionary<HKSpriteDefine.HKPlayerState, HKTurnedDefine.HkTurnedItem> turnedItems = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.TurnedData.turnedItems;
            if (!turnedItems.ContainsKey(hk))
            {
                HKTurnedDefine.HkTurnedItem hkTurnedItem = new HKTurnedDefine.HkTurnedItem();
                turnedItems.Add(hk , hkTurnedItem);
                if (hk == HKSpriteDefine.HKPlayerState.Light)
                {
                    hkTurnedItem.IsOpen = true;
                }
            }
        }
    }
}
